/*
 * Holds one grade row; SerialNum, CategoryName and CategoryScore are all strings, so the score is
 * kept as text, not a number.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Mono.Data.Sqlite;

namespace GradeList
{
    public class clsGrade
    {
        public String SerialNum { get; set; }
        public String CategoryName { get; set; }
        public String CategoryScore { get; set; }
    }
}
