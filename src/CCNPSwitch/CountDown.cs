using System;
using Android.OS;
using Android.Widget;

namespace CCNPSwitch
{
    /// <summary>
    /// The exam screen's timer: shows the time left and ends the session when it runs out.
    /// </summary>
    public class CountDown : CountDownTimer
    {
        MainActivity activity;

        public CountDown(long millisInFuture, long countDownInterval, MainActivity activity) : base(millisInFuture, countDownInterval)
        {
            this.activity = activity;
        }

        public override void OnTick(long millisUntilFinished)
        {
            TimeSpan left = TimeSpan.FromMilliseconds(millisUntilFinished);
            activity.FindViewById<TextView>(Resource.Id.textTime).Text = "Time left: " + (int)left.TotalHours + ":" + left.ToString(@"mm\:ss");
        }

        /// <summary>
        /// Ends the session as the End button's Yes does; a session already ended is left alone.
        /// </summary>
        public override void OnFinish()
        {
            if (activity.IsFinishing)
            {
                return;
            }
            // A screen opened from the exam screen (notes, flash card, review...) holds its connection closed.
            if (MainActivity.connection.State != System.Data.ConnectionState.Open)
            {
                MainActivity.connection.Open();
            }
            activity.EndExam();
        }
    }
}
