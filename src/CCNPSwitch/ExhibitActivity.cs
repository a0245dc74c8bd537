/*
 * Shows one question's exhibit image in a zoomable WebView, then hands control back to the screen
 * that opened it. OnCreate reads the question id, a review flag and an asset file name from the
 * Intent. Closing with Back or the close button does the same steps: it reopens the caller's
 * static database connection, picked by the review flag, then releases the WebView and finishes.
 */
using System;
using Android.OS;
using Android.App;
using Android.Webkit;
using Android.Widget;

namespace CCNPSwitch
{
    [Activity(Label = "Exhibit", Theme = "@android:style/Theme.Light", Icon = "@drawable/se", ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
    public class ExhibitActivity : Activity
    {
        /// <summary>
        /// Review flag from the Intent: 1 means ExamReviewQues opened this screen. Any other value,
        /// including the -1 default, means MainActivity.
        /// </summary>
        int rev;
        public int pix;
        WebView view1;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.Exhibit);
            // Text size in sp, read from an integer resource and applied to the question id label.
            pix = Resources.GetInteger(Resource.Integer.QstnSize);

            Int32 qid = Intent.GetIntExtra("qid1", -1);
            rev = Intent.GetIntExtra("rev", -1);

            TextView txtExLbl = FindViewById<TextView>(Resource.Id.txtqid);
            string iName = Intent.GetStringExtra("QImage");
            txtExLbl.Text = "Question ID: " + qid;
            txtExLbl.SetTextSize(Android.Util.ComplexUnitType.Sp, pix);

            Button btnClsEx = FindViewById<Button>(Resource.Id.clsEx);
            btnClsEx.Click += new EventHandler(cmdClose_Click);

            view1 = FindViewById<WebView>(Resource.Id.webView);
            // The image file name is wrapped in a one-tag HTML page that points into the app's
            // assets folder, and the page is loaded with a null base URL.
            var htmlstr = "<body><img src=\"file:///android_asset/" + iName + "\"></body>";
            view1.LoadDataWithBaseURL(null, htmlstr, "text/html", "utf-8", null);

            view1.Settings.SetSupportZoom(true);
            view1.Settings.UseWideViewPort = true;
            view1.Settings.BuiltInZoomControls = true;
        }

        public override void OnBackPressed()
        {
            if (rev == 1)
            {
                ExamReviewQues.connection.Open();
            }
            else
            {
                MainActivity.connection.Open();
            }

            // Both close paths run these steps only after the caller's connection has been
            // reopened.
            view1.RemoveAllViews();
            view1.Dispose();
            Finish();
            Dispose();

        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            if (rev == 1)
            {
                ExamReviewQues.connection.Open();
            }
            else
            {
                MainActivity.connection.Open();
            }

            view1.RemoveAllViews();
            view1.Dispose();
            Finish();
            Dispose();

        }

    }
}
