using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using TowerFight;
using TowerFightGame.GameCenter;
using TowerFightLibrary.GameScreen;

namespace TowerFightGame
{
    /// <summary>
    /// The launcher activity: sets the app context, starts the game portal client, lays the ad panel
    /// over the game and runs the game.
    /// </summary>
    public class Activity1 : Activity
    {
        private const string FHomePage = "http://www.gameportal.example";

        /// <summary>
        /// The ad panel, hidden until the trial user's ad screen shows it.
        /// </summary>
        public static View FAdPanel;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            CreateGame().Run();
        }

        /// <summary>
        /// TOWERFIGHT_PORTAL points the game portal client at another address than the home page.
        /// </summary>
        public TTowerFightGame CreateGame()
        {
            TowerFightApplication.CurrContext = this;
            new FyGameCenter(this, TUserPhoneState.Imei, Environment.GetEnvironmentVariable("TOWERFIGHT_PORTAL") ?? FHomePage, GetType().Assembly.GetName().Version.ToString(2));
            TTowerFightGame game = new TTowerFightGame();
            FAdPanel = new View(this);
            FAdPanel.Visibility = ViewStates.Gone;
            FrameLayout layout = new FrameLayout(this);
            layout.AddView(FAdPanel);
            SetContentView(layout);
            return game;
        }

        public void OpenHomePage()
        {
            StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(FHomePage)));
        }
    }
}
