#pragma warning disable 1591

namespace CCNPSwitch
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute ("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource
	{
		static Resource ()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		public static void UpdateIdValues()
		{
		}

		public class Attribute
		{
			
			static Attribute ()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute ()
			{
			}
		}
		
		public class Drawable
		{
			
			// aapt resource value: 0x7f020000
			public const int banner2 = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int ic_overflow = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int se = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int sefull = 2130837507;
			
			static Drawable ()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable ()
			{
			}
		}
		
		public class Id
		{
			
			public const int ButExplain = 2131165264;
			
			public const int ButFlash = 2131165221;
			
			public const int CanName = 2131165281;
			
			public const int CatName = 2131165197;
			
			public const int CatScore = 2131165198;
			
			public const int Close = 2131165312;
			
			public const int Date = 2131165284;
			
			public const int EndExam = 2131165238;
			
			public const int ExCode = 2131165294;
			
			public const int ExDate = 2131165350;
			
			public const int ExName = 2131165292;
			
			public const int ExTime = 2131165351;
			
			public const int ExamDuration = 2131165255;
			
			public const int ExamName = 2131165355;
			
			public const int LayoutMain = 2131165247;
			
			public const int ListClose = 2131165276;
			
			public const int Lmain = 2131165215;
			
			public const int LogoImage = 2131165245;
			
			public const int MaxScr = 2131165300;
			
			public const int Next = 2131165235;
			
			public const int Notes = 2131165232;
			
			public const int NumQPerExam = 2131165252;
			
			public const int PassScr = 2131165302;
			
			public const int Percentage = 2131165352;
			
			public const int Prev = 2131165234;
			
			public const int QStatus = 2131165263;
			
			public const int QuestionNumber = 2131165334;
			
			public const int Reset = 2131165213;
			
			public const int Result = 2131165296;
			
			public const int Review = 2131165236;
			
			public const int ReviewQues = 2131165310;
			
			public const int RowQues = 2131165226;
			
			public const int Save = 2131165311;
			
			public const int ScrObt = 2131165304;
			
			public const int Show = 2131165212;
			
			public const int ShowAns = 2131165231;
			
			public const int SplitLine_hor1 = 2131165186;
			
			public const int StartNumber = 2131165337;
			
			public const int Time = 2131165287;
			
			public const int TxtAttempt = 2131165361;
			
			public const int TxtExCode = 2131165293;
			
			public const int TxtExName = 2131165291;
			
			public const int TxtInfo = 2131165357;
			
			public const int TxtPassScr = 2131165301;
			
			public const int TxtQid = 2131165359;
			
			public const int TxtQues = 2131165360;
			
			public const int TxtResult = 2131165295;
			
			public const int TxtScDetails = 2131165298;
			
			public const int TxtScrObt = 2131165303;
			
			public const int TxtSerialNo = 2131165306;
			
			public const int TxtSrNo = 2131165358;
			
			public const int TxtTime = 2131165286;
			
			public const int TxtmaxScr = 2131165299;
			
			public const int about = 2131165368;
			
			public const int butCancel = 2131165272;
			
			public const int butClose = 2131165214;
			
			public const int butDel = 2131165347;
			
			public const int butExhibit = 2131165222;
			
			public const int butExit = 2131165321;
			
			public const int butNever = 2131165194;
			
			public const int butSave = 2131165348;
			
			public const int butSend = 2131165273;
			
			public const int butSub = 2131165322;
			
			public const int canName = 2131165349;
			
			public const int cbBookmark = 2131165371;
			
			public const int chkReview = 2131165225;
			
			public const int clsEx = 2131165372;
			
			public const int clsFlshCard = 2131165373;
			
			public const int cltAnswers = 2131165374;
			
			public const int cltQuestion = 2131165375;
			
			public const int cmdBookmarked = 2131165390;
			
			public const int cmdConf = 2131165340;
			
			public const int cmdDefault = 2131165257;
			
			public const int cmdEnd = 2131165376;
			
			public const int cmdExihibit = 2131165377;
			
			public const int cmdFlash = 2131165378;
			
			public const int cmdIncorrect = 2131165391;
			
			public const int cmdNext = 2131165379;
			
			public const int cmdNotes = 2131165380;
			
			public const int cmdPrev = 2131165381;
			
			public const int cmdReset = 2131165382;
			
			public const int cmdResults = 2131165392;
			
			public const int cmdReview = 2131165383;
			
			public const int cmdSaveConf = 2131165258;
			
			public const int cmdShowAns = 2131165384;
			
			public const int cmdUnanswered = 2131165393;
			
			public const int cmdclose = 2131165259;
			
			public const int contact = 2131165370;
			
			public const int ctlExListBox = 2131165275;
			
			public const int disclaimer = 2131165369;
			
			public const int emailBody = 2131165271;
			
			public const int exit = 2131165343;
			
			public const int grpExamMode = 2131165325;
			
			public const int grpSelectExam = 2131165341;
			
			public const int heading1 = 2131165324;
			
			public const int help = 2131165367;
			
			public const int imageView1 = 2131165246;
			
			public const int imageView2 = 2131165317;
			
			public const int later = 2131165192;
			
			public const int layoutAns = 2131165229;
			
			public const int layoutQues = 2131165227;
			
			public const int linearLayout1 = 2131165268;
			
			public const int listQues = 2131165362;
			
			public const int listRes = 2131165353;
			
			public const int listView1 = 2131165308;
			
			public const int menu_overflow = 2131165366;
			
			public const int qExp = 2131165385;
			
			public const int radioBookmark = 2131165394;
			
			public const int radioExam = 2131165327;
			
			public const int radioFinal = 2131165395;
			
			public const int radioGroup1 = 2131165332;
			
			public const int radioLearn = 2131165326;
			
			public const int radioReports = 2131165328;
			
			public const int rate = 2131165190;
			
			public const int rootLayout = 2131165315;
			
			public const int rowdate = 2131165282;
			
			public const int rowname = 2131165279;
			
			public const int rowtime = 2131165285;
			
			public const int scroll1 = 2131165200;
			
			public const int serialno = 2131165196;
			
			public const int spinner1 = 2131165356;
			
			public const int status = 2131165318;
			
			public const int subject = 2131165270;
			
			public const int submit = 2131165344;
			
			public const int table1 = 2131165277;
			
			public const int table2 = 2131165288;
			
			public const int table3 = 2131165289;
			
			public const int table4 = 2131165297;
			
			public const int table5 = 2131165305;
			
			public const int tableButton = 2131165309;
			
			public const int tableButton1 = 2131165220;
			
			public const int tableButton2 = 2131165230;
			
			public const int tableButtons = 2131165342;
			
			public const int tableDetails = 2131165239;
			
			public const int tableLayout1 = 2131165195;
			
			public const int tableLayout2 = 2131165267;
			
			public const int tableLayoutExam = 2131165338;
			
			public const int tableLayoutImage = 2131165244;
			
			public const int tableLayoutMain = 2131165216;
			
			public const int tableLayoutQues = 2131165223;
			
			public const int tableQues = 2131165204;
			
			public const int tableQues1 = 2131165209;
			
			public const int tableRow1 = 2131165250;
			
			public const int tableRow10 = 2131165260;
			
			public const int tableRow11 = 2131165261;
			
			public const int tableRow15 = 2131165208;
			
			public const int tableRow16 = 2131165210;
			
			public const int tableRow17 = 2131165320;
			
			public const int tableRow18 = 2131165228;
			
			public const int tableRow19 = 2131165237;
			
			public const int tableRow2 = 2131165253;
			
			public const int tableRow20 = 2131165224;
			
			public const int tableRow21 = 2131165329;
			
			public const int tableRow22 = 2131165240;
			
			public const int tableRow23 = 2131165331;
			
			public const int tableRow3 = 2131165211;
			
			public const int tableRow4 = 2131165201;
			
			public const int tableRow5 = 2131165203;
			
			public const int tableRow55 = 2131165206;
			
			public const int tableRow6 = 2131165205;
			
			public const int tableRow7 = 2131165248;
			
			public const int tableRow8 = 2131165262;
			
			public const int tableRow9 = 2131165256;
			
			public const int tableRowbut1 = 2131165233;
			
			public const int tableSelExam = 2131165323;
			
			public const int textExName = 2131165242;
			
			public const int textExNum = 2131165243;
			
			public const int textInfo = 2131165319;
			
			public const int textQid = 2131165217;
			
			public const int textSel1 = 2131165333;
			
			public const int textSel2 = 2131165336;
			
			public const int textSrno = 2131165218;
			
			public const int textTime = 2131165219;
			
			public const int textTot = 2131165335;
			
			public const int textView1 = 2131165184;
			
			public const int textView12 = 2131165251;
			
			public const int textView13 = 2131165254;
			
			public const int textView16 = 2131165330;
			
			public const int textView2 = 2131165187;
			
			public const int textView22 = 2131165249;
			
			public const int textView29 = 2131165339;
			
			public const int textView3 = 2131165199;
			
			public const int textView4 = 2131165185;
			
			public const int textView5 = 2131165188;
			
			public const int textView6 = 2131165189;
			
			public const int textView7 = 2131165191;
			
			public const int textView8 = 2131165193;
			
			public const int textView9 = 2131165316;
			
			public const int toEmail = 2131165269;
			
			public const int txtAttemp = 2131165365;
			
			public const int txtBkmarked = 2131165396;
			
			public const int txtCName = 2131165280;
			
			public const int txtCanName = 2131165354;
			
			public const int txtCategory = 2131165307;
			
			public const int txtDate = 2131165283;
			
			public const int txtExDetails = 2131165290;
			
			public const int txtExName = 2131165386;
			
			public const int txtExpln = 2131165274;
			
			public const int txtInfo = 2131165207;
			
			public const int txtLarge = 2131165314;
			
			public const int txtNotes = 2131165346;
			
			public const int txtQcount = 2131165387;
			
			public const int txtQid = 2131165345;
			
			public const int txtQues = 2131165364;
			
			public const int txtQuesID = 2131165202;
			
			public const int txtRExamName = 2131165265;
			
			public const int txtSmall = 2131165313;
			
			public const int txtSrNo = 2131165363;
			
			public const int txtfeedback = 2131165241;
			
			public const int txthead1 = 2131165278;
			
			public const int txtqid = 2131165388;
			
			public const int webView = 2131165389;
			
			public const int webView1 = 2131165266;
			
			static Id ()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id ()
			{
			}
		}
		
		public class Integer
		{
			
			public const int QstnSize = 2130968580;
			
			public const int boxheight = 2130968578;
			
			public const int boxwidth = 2130968577;
			
			public const int literal = 2130968579;
			
			public const int txtsize = 2130968576;
			
			static Integer ()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer ()
			{
			}
		}
		
		public class Layout
		{
			
			// aapt resource value: 0x7f030000
			public const int alertbox = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int CatListTemp = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int dialog = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int disclaimer = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int DragNDrop = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int Exam = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int ExamConfig = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int ExamReviewQues = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int Exhibit = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int feedback = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int flashcard = 2130903050;
			
			// aapt resource value: 0x7f030018
			public const int FlashCards = 2130903064;
			
			// aapt resource value: 0x7f03000b
			public const int FrequentQues = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int Grade = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int ListControl_ChildItem = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int ListControl_Group = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int Loading = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int Login = 2130903056;
			
			// aapt resource value: 0x7f030017
			public const int Main = 2130903063;
			
			// aapt resource value: 0x7f030011
			public const int Mode = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int notes = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int ResultListTemp = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int Results = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int Review = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int ReviewListTemp = 2130903062;
			
			static Layout ()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout ()
			{
			}
		}
		
		public class Menu
		{
			
			public const int myMenu = 2131099648;
			
			static Menu ()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu ()
			{
			}
		}
		
		public class String
		{
			
			public const int application_error = 2131034117;
			
			public const int disclaimer = 2131034118;
			
			public const int examconf = 2131034116;
			
			public const int link = 2131034115;
			
			public const int title = 2131034112;
			
			public const int title1 = 2131034113;
			
			public const int version = 2131034114;
			
			static String ()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String ()
			{
			}
		}
	}
}
#pragma warning restore 1591
