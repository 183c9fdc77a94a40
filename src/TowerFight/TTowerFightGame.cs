using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using FarseerPhysics.SamplesFramework;
using System.Reflection;
using Microsoft.Xna.Framework.Input;
using FarseerPhysics.Dynamics;
using Android.OS;
using Android.Views;
using Microsoft.Xna.Framework.Input.Touch;

namespace TowerFight
{
    /// <summary>
    /// Game entry point. Screens stack in this order: background, menu, then logo on top, so the
    /// logo shows first and the menu's animation starts only when the logo exits.
    /// </summary>
    public class TTowerFightGame : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager _graphics;
        MenuScreen FMenuScreen;
        Boolean FMenuLoaded;
        Texture2D FLogo;

        public ScreenManager ScreenManager { get; set; }

        System.DateTime FBeginTime = DateTime.Now;

        public TTowerFightGame() : base()
        {
            _graphics = new GraphicsDeviceManager(this);
#if ANDROID
            // DesktopGL asks for 32 samples before the device exists, which Mesa's GL refuses.
            _graphics.PreferMultiSampling = true;
#endif
            _graphics.PreferredBackBufferWidth = 1024;
            // Height keeps the window's aspect ratio at a fixed width of 1024, e.g. a
            // 1920x1080 window gives 1080*1024/1920 = 576. Integer division drops any
            // fraction.
            _graphics.PreferredBackBufferHeight = Window.ClientBounds.Height * _graphics.PreferredBackBufferWidth / Window.ClientBounds.Width;
            _graphics.SupportedOrientations = Microsoft.Xna.Framework.DisplayOrientation.LandscapeLeft;
            // 24 display pixels per simulation unit. Changing it rescales every physics body
            // against the drawn sprites.
            ConvertUnits.SetDisplayUnitToSimUnitRatio(24f);
            // Variable time step, so updates follow the real frame time instead of a fixed rate.
            IsFixedTimeStep = false;
            TouchPanel.EnableMouseGestures = true;
            TouchPanel.EnableMouseTouchPoint = true;
            _graphics.IsFullScreen = true;
            Content.RootDirectory = "Content";

            _graphics.ApplyChanges();

            ScreenManager = new ScreenManager(this);
            Components.Add(ScreenManager);
        }

        private void AddMenuScreen()
        {
            FMenuScreen = new MenuScreen("Siege tower battle");
            // Game rules are read before the screens below are built, in case their constructors
            // use them.
            TowerFightLibrary.TowerGameScreen.TTowerGameSettings.ReadGameRule();
            FMenuScreen.AddMenuItem("MenuItems/newcompaign", "MenuItems/newcompaign2", EntryType.Screen, new TowerFightLibrary.TowerGameScreen.TStageSelectScreen());
            FMenuScreen.AddMenuItem("MenuItems/train", "MenuItems/train", EntryType.Screen, new TowerFightLibrary.TowerGameScreen.TGameControlScreen(TowerFightLibrary.TowerGameScreen.TPlayMode.PlayerVsComputer));
            FMenuScreen.AddMenuItem("MenuItems/compain", "MenuItems/compain", EntryType.Screen, new TowerFightLibrary.TowerGameScreen.TGameControlScreen(TowerFightLibrary.TowerGameScreen.TPlayMode.PlayerVsPlayer));
            FMenuScreen.AddMenuItem("MenuItems/options", "MenuItems/options", EntryType.Screen, new TowerFightLibrary.TowerGameScreen.TOptionScreen());
            FMenuScreen.AddMenuItem("MenuItems/howtoplay", "MenuItems/howtoplay", EntryType.Screen, new TowerFightLibrary.TowerGameScreen.TGameDescriptionScreen());
            // The screen passed with the exit entry is required by the call, but the entry is an
            // exit item.
            FMenuScreen.AddMenuItem("MenuItems/exitgame", "MenuItems/exitgame", EntryType.ExitItem, new TowerFightLibrary.TowerGameScreen.TGameDescriptionScreen());
            BackgroundScreen LBackgroundScreen = new BackgroundScreen(string.Format("V{0}.{1}", Assembly.GetExecutingAssembly().GetName().Version.Major, Assembly.GetExecutingAssembly().GetName().Version.Minor));
            LBackgroundScreen.ShowVersion = true;
            ScreenManager.AddScreen(LBackgroundScreen);
            ScreenManager.AddScreen(FMenuScreen);
            FMenuLoaded = true;
        }

        protected override void Initialize()
        {
            _graphics.PreferredBackBufferWidth = 1024;
            // Repeated here because the window bounds can differ from those seen in the
            // constructor.
            _graphics.PreferredBackBufferHeight = Window.ClientBounds.Height * _graphics.PreferredBackBufferWidth / Window.ClientBounds.Width;
            _graphics.ApplyChanges();
#if ANDROID
            (Window as SurfaceView).Holder.SetFixedSize(_graphics.PreferredBackBufferWidth, _graphics.PreferredBackBufferHeight);
#endif
            base.Initialize();
        }

        protected override void LoadContent()
        {
            base.LoadContent();
            AddMenuScreen();
            // The logo is added after the menu so it sits on top, and its exit handler can use
            // FMenuScreen, which is already set.
            AddLogoScreen();
        }

        protected override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            TGameScreen[] LScreens = ScreenManager.GetScreens();
            foreach (TGameScreen LScreen in LScreens)
            {
                if (LScreen is BackgroundScreen)
                {
                    (LScreen as BackgroundScreen).ShowVersion = (LScreens.Length == 2);
                }
            }
        }

        void AddLogoScreen()
        {
            TowerFightGame.GarritroLogoScreen LLogoScreen = new TowerFightGame.GarritroLogoScreen();
            ScreenManager.AddScreen(LLogoScreen);
            LLogoScreen.OnScreenExit += delegate (object sender) { FMenuScreen.StartAnim(); };
        }

        protected override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }
    }
}
