/*
 * Opens the app's SQLite file in the personal folder, reads every row of the Results table into a
 * list, closes the connection and hands the list to ResAdapter for the listRes list view. The
 * static GetResults works only on the static connection, so OnCreate must open it first.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Android.App;
using Android.OS;
using Android.Widget;
using Mono.Data.Sqlite;

namespace CCNPSwitch
{
	/// <summary>
	/// Lists every stored result, newest first. The connection is closed once the list is read.
	/// </summary>
	[Activity (Label = "Results", Icon = "@drawable/se", Theme = "@android:style/Theme.Light",
	           ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
	public class ResultsActivity : Activity
	{
		string dbPath = System.IO.Path.Combine (System.Environment.GetFolderPath (System.Environment.SpecialFolder.Personal), "ccnpswitch.sqlite");
		/// <summary>
		/// Static so that the static GetResults can reach it; it is left closed after OnCreate, so
		/// a later GetResults call must reopen it.
		/// </summary>
		public static SqliteConnection connection;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.Results);
			connection = new SqliteConnection ("Data Source=" + dbPath);
			connection.Open ();
			List<ResultList.clsResults> results = GetResults ();
			connection.Close ();
			FindViewById<ListView> (Resource.Id.listRes).Adapter = new ResAdapter (this, results);
		}

		#region Public static Functions for ResultsActivity

		public static List<ResultList.clsResults> GetResults ()
		{
			List<ResultList.clsResults> results = new List<ResultList.clsResults> ();
			using (var command = connection.CreateCommand ()) {
				// RId descending puts the highest ids first, so a result stored with RId 12 is
				// listed above one with RId 11.
				command.CommandText = "SELECT CName, EDate, ETime, Percentage, Result FROM Results ORDER BY RId DESC";
				SqliteDataReader reader = command.ExecuteReader ();
				while (reader.Read ()) {
					// Every column goes through ToString, so a NULL cell becomes an empty string
					// and a numeric Percentage becomes text.
					results.Add (new ResultList.clsResults {
						CName = reader ["CName"].ToString (),
						EDate = reader ["EDate"].ToString (),
						ETime = reader ["ETime"].ToString (),
						Percentage = reader ["Percentage"].ToString (),
						Result = reader ["Result"].ToString ()
					});
				}
			}
			return results;
		}

		#endregion
	}
}
