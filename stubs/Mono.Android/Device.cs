// A stand-in for Android's C# API (Mono.Android), so that the app runs on Mono here.
// This file: the device itself - not Android API, but the stand-in's own class for the host
// program and for tests. It keeps the activity stack, the open dialogs, the running timers,
// the intents handed to other apps, and a clock that can be moved on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Android.App;
using Android.Content;
using Android.OS;

namespace Android.StandIn
{
    public static class Device
    {
        static readonly List<Activity> activities = new List<Activity>();
        static readonly List<Dialog> dialogs = new List<Dialog>();
        static readonly List<CountDownTimer> timers = new List<CountDownTimer>();
        static readonly List<Intent> handed = new List<Intent>();
        static TimeSpan offset;

        /// <summary>The assembly of the last activity class started with Start.</summary>
        internal static Assembly AppAssembly { get; private set; }

        /// <summary>Forgets all activities, dialogs, timers, handed intents and the clock offset.</summary>
        public static void Reset()
        {
            activities.Clear();
            dialogs.Clear();
            timers.Clear();
            handed.Clear();
            offset = TimeSpan.Zero;
        }

        /// <summary>Starts an activity class, as the launcher does, and returns it.</summary>
        public static Activity Start(Type activityType)
        {
            AppAssembly = activityType.Assembly;
            return Launch(null, new Intent(null, activityType), -1, false);
        }

        /// <summary>The top screen, or null.</summary>
        public static Activity Top
        {
            get { return activities.Count == 0 ? null : activities[activities.Count - 1]; }
        }

        /// <summary>The activities, bottom first.</summary>
        public static IList<Activity> Activities
        {
            get { return activities.AsReadOnly(); }
        }

        /// <summary>The open dialog on top (the last shown by the top activity), or null.</summary>
        public static AlertDialog Dialog
        {
            get
            {
                Activity top = Top;
                for (int i = dialogs.Count - 1; i >= 0; i--)
                {
                    var dialog = dialogs[i] as AlertDialog;
                    if (dialog != null && (dialog.owner == top || !(dialog.owner is Activity)))
                    {
                        return dialog;
                    }
                }
                return null;
            }
        }

        /// <summary>Intents with an action and no class, which another app would take.</summary>
        public static IList<Intent> HandedToOtherApps
        {
            get { return handed.AsReadOnly(); }
        }

        /// <summary>
        /// The back button: an open dialog takes it (a cancelable one closes); else the top
        /// activity's OnBackPressed.
        /// </summary>
        public static void Back()
        {
            AlertDialog dialog = Dialog;
            if (dialog != null)
            {
                if (dialog.cancelable)
                {
                    dialog.Dismiss();
                }
                return;
            }
            Activity top = Top;
            if (top != null)
            {
                top.OnBackPressed();
            }
        }

        /// <summary>Real time plus the time let pass with Wait.</summary>
        public static DateTime Now
        {
            get { return DateTime.Now + offset; }
        }

        public static void Wait(double seconds)
        {
            offset += TimeSpan.FromSeconds(seconds);
        }

        /// <summary>
        /// For each running timer: OnFinish once when its time is up, else one OnTick when a
        /// tick is due.
        /// </summary>
        public static void DeliverTimers()
        {
            foreach (CountDownTimer timer in timers.ToList())
            {
                if (timers.Contains(timer))
                {
                    timer.Deliver(Now);
                }
            }
        }

        /// <summary>The name of the app's Resource.Id constant with this value, or null.</summary>
        public static string IdName(int id)
        {
            return AppAssembly == null ? null : AppResources.Of(AppAssembly).Name("Id", id);
        }

        /// <summary>The value of the app's constant Resource.Id.NAME, or -1.</summary>
        public static int IdValue(string name)
        {
            return AppAssembly == null ? -1 : AppResources.Of(AppAssembly).Value("Id", name);
        }

        internal static Activity Launch(Activity caller, Intent intent, int requestCode, bool forResult)
        {
            if (intent.Component == null)
            {
                if (intent.Action == null)
                {
                    throw new InvalidOperationException("No Activity found to handle the intent: it has neither a class nor an action");
                }
                handed.Add(intent);
                return null;
            }
            Activity activity;
            try
            {
                activity = (Activity)Activator.CreateInstance(intent.Component);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            activity.Intent = intent;
            if (forResult)
            {
                activity.forResult = true;
                activity.caller = caller;
                activity.requestCode = requestCode;
            }
            activities.Add(activity);
            activity.Create();
            if (!activity.IsFinishing)
            {
                activity.OnAttachedToWindow();
            }
            return activity;
        }

        internal static void Finished(Activity activity)
        {
            activities.Remove(activity);
            foreach (Dialog dialog in dialogs.Where(d => d.owner == activity).ToList())
            {
                dialog.Dismiss();
            }
            if (activity.forResult && activity.caller != null && !activity.caller.IsFinishing)
            {
                activity.caller.ActivityResult(activity.requestCode, activity.resultCode, activity.resultData);
            }
        }

        internal static void DialogShown(Dialog dialog)
        {
            dialogs.Add(dialog);
        }

        internal static void DialogDismissed(Dialog dialog)
        {
            dialogs.Remove(dialog);
        }

        internal static void TimerStarted(CountDownTimer timer)
        {
            if (!timers.Contains(timer))
            {
                timers.Add(timer);
            }
        }

        internal static void TimerStopped(CountDownTimer timer)
        {
            timers.Remove(timer);
        }
    }
}
