/*
 * Holds one review row; all five properties, SerNo, QuestionID, Question, Attempted and bkmarked,
 * are strings that are set and read without any checks.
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

namespace ReviewScreen
{
    public class ReviewList
    {
        public String SerNo { get; set; }
        public String QuestionID { get; set; }
        public String Question { get; set; }
        public String Attempted { get; set; }
        public String bkmarked { get; set; }
    }
}
