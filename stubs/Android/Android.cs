/*
 * Plain stand-in for what the game uses of Android and of MonoGame's Android build, so that the
 * Android launcher activity runs on the desktop. Main does Android's part at launch: it creates the
 * activity marked MainLauncher and calls its OnCreate. Starting an activity prints what was asked.
 */
using System;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool AlwaysRetainTaskState { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Activity
    {
        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        /// <summary>
        /// The body is empty here and the view is dropped; on Android, SetContentView shows the
        /// view as the activity's content.
        /// </summary>
        public void SetContentView(View view)
        {
        }

        static void Main()
        {
            Type launcher = typeof(Activity).Assembly.GetTypes().Single(t =>
            {
                ActivityAttribute a = t.GetCustomAttribute<ActivityAttribute>();
                return a != null && a.MainLauncher;
            });
            ((Activity)Activator.CreateInstance(launcher)).OnCreate(null);
        }
    }

    public static class Application
    {
        public static readonly Context Context = new Context();
    }
}

namespace Android.Content
{
    public class Context
    {
        /// <summary>The application's package: here, the name of its assembly.</summary>
        public string PackageName
        {
            get { return typeof(Context).Assembly.GetName().Name.ToLowerInvariant(); }
        }

        public void StartActivity(Intent intent)
        {
            // Only prints the intent, where Android would start the activity that handles it, such
            // as a browser for ActionView.
            Console.WriteLine("StartActivity: {0} {1} (flags {2})", intent.Action, intent.Data, intent.Flags);
        }
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";

        public string Action { get; private set; }
        public Android.Net.Uri Data { get; private set; }
        public ActivityFlags Flags { get; private set; }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000
    }
}

namespace Android.Content.PM
{
    public enum LaunchMode { Multiple, SingleTop, SingleTask, SingleInstance }

    public enum ScreenOrientation { Unspecified, Landscape, Portrait, SensorPortrait }

    [Flags]
    public enum ConfigChanges { Keyboard = 0x10, KeyboardHidden = 0x20, Orientation = 0x80, ScreenSize = 0x400 }
}

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Views
{
    public class View
    {
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string uri;

        Uri(string uri)
        {
            this.uri = uri;
        }

        /// <summary>
        /// Keeps the string as given, where Android's Uri.Parse splits it into scheme, authority,
        /// path and the rest.
        /// </summary>
        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public override string ToString()
        {
            return uri;
        }
    }
}

namespace Microsoft.Xna.Framework
{
    public class AndroidGameActivity : Android.App.Activity
    {
    }
}
