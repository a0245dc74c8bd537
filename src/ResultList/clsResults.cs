/*
 * Holds one result row whose five properties, CName, EDate, ETime, Percentage and Result, are all
 * plain strings with no logic or checks.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Webkit;
using Android.Views;
using Android.Runtime;
using Android.Widget;
using Mono.Data.Sqlite;

namespace ResultList
{
    public class clsResults
    {
        public String CName { get; set; }
        public String EDate { get; set; }
        public String ETime { get; set; }
        public String Percentage { get; set; }
        public String Result { get; set; }
    }
}
