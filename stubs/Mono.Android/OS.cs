// A stand-in for Android's C# API (Mono.Android), so that the app runs on Mono here.
// This file: Android.OS - bundles and the count-down timer.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.StandIn;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public object Get(string key)
        {
            object value;
            values.TryGetValue(key, out value);
            return value;
        }

        public ICollection<string> KeySet()
        {
            return values.Keys.ToList();
        }

        internal void Put(string key, object value)
        {
            values[key] = value;
        }
    }

    /// <summary>
    /// Counts down in real time (the device's clock). The device delivers the callbacks that are
    /// due before each input, as Android's main loop would: one OnTick with the time left, or
    /// OnFinish once when the time is up.
    /// </summary>
    public abstract class CountDownTimer : Java.Lang.Object
    {
        readonly long millisInFuture;
        readonly long countDownInterval;
        DateTime finishAt;
        DateTime nextTick;

        protected CountDownTimer(long millisInFuture, long countDownInterval)
        {
            this.millisInFuture = millisInFuture;
            this.countDownInterval = countDownInterval;
        }

        public abstract void OnTick(long millisUntilFinished);

        public abstract void OnFinish();

        public CountDownTimer Start()
        {
            DateTime now = Device.Now;
            finishAt = now.AddMilliseconds(millisInFuture);
            nextTick = now;
            Device.TimerStarted(this);
            return this;
        }

        public void Cancel()
        {
            Device.TimerStopped(this);
        }

        internal void Deliver(DateTime now)
        {
            if (now >= finishAt)
            {
                Device.TimerStopped(this);
                OnFinish();
            }
            else if (now >= nextTick)
            {
                nextTick = now.AddMilliseconds(countDownInterval);
                OnTick((long)(finishAt - now).TotalMilliseconds);
            }
        }
    }
}
