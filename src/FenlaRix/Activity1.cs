/*
 * Android entry activity that creates the game, makes the View the game registers as a service the
 * activity's content, and starts the game loop. The listed orientation, screen-size and keyboard
 * changes are handled without recreating the activity.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using halmavs2015;
using halmavs2015.screens.FormGame;

namespace FenlaRix {
	[Activity(Label = "FenlaRix"
		, MainLauncher = true
		, Icon = "@drawable/icon"
		, Theme = "@style/Theme.Splash"
		, AlwaysRetainTaskState = true
		, LaunchMode = Android.Content.PM.LaunchMode.SingleInstance
		, ScreenOrientation = Android.Content.PM.ScreenOrientation.SensorPortrait
		, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize
			| Android.Content.PM.ConfigChanges.KeyboardHidden
			| Android.Content.PM.ConfigChanges.Keyboard
	)]
	public class Activity1 : Microsoft.Xna.Framework.AndroidGameActivity {
		protected override void OnCreate(Bundle bundle) {
			base.OnCreate(bundle);
			var g = new Game1();
			// The cast relies on the game having registered a View service by this point, before
			// Run is called.
			SetContentView((View)g.Services.GetService(typeof(View)));

			g.Run();
		}
	}
}
