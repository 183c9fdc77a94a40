/*
 * Draws a full-screen backdrop from one of five sky textures, with optional overlays: a version
 * string with a tappable button, a scaled dead-soldier image and a victory image. Other code picks
 * the sky and turns the overlays on or off through the public properties. LoadContent must run
 * before HandleInput or Draw, because it fills the texture list and places the button from the
 * viewport size. Each frame HandleInput hit-tests the first touch point against the button. It
 * sets the pressed flag that Draw uses to choose between the two button textures, and a release
 * inside the button opens the home page.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using TowerFightGame.GameLib.ScreenSystem;
using TowerFightGame;

namespace FarseerPhysics.SamplesFramework
{
    public class BackgroundScreen : TGameScreen
    {
        #region Logo

        /// <summary>
        /// The logo is a quarter of the viewport height tall and 1.4 times that height wide, with a
        /// border of 3.75% of the height.
        /// </summary>
        private const float LogoScreenHeightRatio = .25f;
        private const float LogoScreenBorderRatio = 0.0375f;
        private const float LogoWidthHeightRatio = 1.4f;

        #endregion

        /// <summary>
        /// Holds the five sky textures loaded in LoadContent, indexed by CurrBackground.
        /// </summary>
        private List<Texture2D> FBackgrounds = new List<Texture2D>();
        int FCurrBackground = 0;

        /// <summary>
        /// No range check is made here; Draw indexes the list directly, so a value outside 0 to 4
        /// throws when the screen is drawn.
        /// </summary>
        public int CurrBackground
        {
            get { return FCurrBackground; }
            set { FCurrBackground = value; }
        }

        private string FVersion = "";
        private Texture2D _backgroundTexture;
        private Rectangle _logoDestination;
        private Rectangle _viewport;
        private Texture2D FDeadSoldier;
        private Texture2D FVictorySoldier;
        private bool FShowVersion = false;
        private bool FShowDead = false;
        private bool FShowVictory = false;
        private Texture2D FMoreBtn1;
        private Texture2D FMoreBtn2;
        private Vector2 FMoreBtnPos;
        private bool FIsMoreBtnDown = false;

        public bool ShowDead
        {
            get { return FShowDead; }
            set { FShowDead = value; }
        }

        public bool ShowVictory
        {
            get { return FShowVictory; }
            set { FShowVictory = value; }
        }

        public bool ShowVersion
        {
            get { return FShowVersion; }
            set { FShowVersion = value; }
        }

        public BackgroundScreen(string ver)
        {
            TransitionOnTime = TimeSpan.FromSeconds(.5);
            TransitionOffTime = TimeSpan.FromSeconds(.5);

            FVersion = ver;
        }

        public BackgroundScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(.5);
            TransitionOffTime = TimeSpan.FromSeconds(.5);
        }

        public override void LoadContent()
        {
            _backgroundTexture = ScreenManager.Content.Load<Texture2D>("Common/gradient");
            FMoreBtn1 = ScreenManager.Content.Load<Texture2D>("Images/moregames1");
            FMoreBtn2 = ScreenManager.Content.Load<Texture2D>("Images/moregames2");
            // The button sits 10 px from the right edge and 50 px (5 + 45) above the bottom. On an
            // 800x480 viewport with a 100x40 button this gives (690, 390).
            FMoreBtnPos = new Vector2(
                ScreenManager.GraphicsDevice.Viewport.Width - FMoreBtn1.Width - 10,
                ScreenManager.GraphicsDevice.Viewport.Height - FMoreBtn1.Height - 5 - 45);

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            // Set up the logo rectangle
            Vector2 logoDims;
            // Example at 480 px height: the logo is 120 tall and 168 wide, the border is 18, and
            // the top-left is (width - 186, 342).
            logoDims.Y = viewport.Height * LogoScreenHeightRatio;
            logoDims.X = logoDims.Y * LogoWidthHeightRatio;
            float borderWidth = viewport.Height * LogoScreenBorderRatio;
            // We want our logo in the lower right corner
            Vector2 logoLoc = new Vector2(viewport.Width - borderWidth - logoDims.X,
                                          viewport.Height - borderWidth - logoDims.Y);
            _logoDestination = new Rectangle((int)logoLoc.X, (int)logoLoc.Y, (int)logoDims.X, (int)logoDims.Y);

            // And our background fills the whole screen
            _viewport = viewport.Bounds;

            // Loads Objects/sky0 through Objects/sky4, matching the valid CurrBackground range.
            for (int i = 0; i < 5; i++)
            {
                FBackgrounds.Add(ScreenManager.Content.Load<Texture2D>("Objects/sky" + i));
            }
            FDeadSoldier = ScreenManager.Content.Load<Texture2D>("Images/dead");
            FVictorySoldier = ScreenManager.Content.Load<Texture2D>("Images/soliderdog");
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // Passes false for coveredByOtherScreen, so the base update is never told that this
            // backdrop is covered.
            base.Update(gameTime, otherScreenHasFocus, false);
        }

        public override void HandleInput(InputHelper input, GameTime gameTime)
        {
            Vector2 touchPos = new Vector2();
            // Reads the touch panel directly rather than from the input helper, and only the first
            // touch point is considered.
            TouchCollection collection = TouchPanel.GetState();
            if (collection.Count > 0)
            {
                // Raw touch coordinates are converted to client space before the hit test against
                // the button rectangle.
                touchPos = AndroidScreenFix.ConvertToClient(ScreenManager, collection[0].Position);
                Rectangle newBounds = new Rectangle((int)FMoreBtnPos.X, (int)FMoreBtnPos.Y,
                    FMoreBtn1.Width, FMoreBtn1.Height);
                // The flag is true only while the touch state is Pressed inside the button; any
                // other state or position clears it.
                FIsMoreBtnDown = (collection[0].State == TouchLocationState.Pressed && newBounds.Contains(touchPos));

                // The cast assumes the current context is an Activity1 instance.
                if (collection[0].State == TouchLocationState.Released && newBounds.Contains(touchPos))
                    (TowerFightGame.TowerFightApplication.CurrContext as TowerFightGame.Activity1).OpenHomePage();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            ScreenManager.SpriteBatch.Begin();

            // The sky is bottom-aligned and shifted 50 px down, so its lowest 50 px fall
            // off-screen. For a 480 px viewport and a 600 px texture, y is -70.
            Vector2 pos = new Vector2(0, ScreenManager.GraphicsDevice.Viewport.Height - FBackgrounds[CurrBackground].Height + 50);
            ScreenManager.SpriteBatch.Draw(FBackgrounds[CurrBackground], pos, Color.White);

            if (FShowVersion)
            {
                Vector2 verLen = ScreenManager.Fonts.VersionFont.MeasureString(FVersion);
                // The text is placed 20 px in from the bottom-right corner, using its measured
                // size truncated to whole pixels.
                Vector2 verPos = new Vector2(
                    ScreenManager.GraphicsDevice.Viewport.Width - (int)verLen.X - 20, 
                    ScreenManager.GraphicsDevice.Viewport.Height - (int)verLen.Y - 20);
                ScreenManager.SpriteBatch.DrawString(ScreenManager.Fonts.VersionFont, FVersion, verPos, Color.White);
                // The button is drawn only together with the version text.
                ScreenManager.SpriteBatch.Draw(FIsMoreBtnDown ? FMoreBtn2 : FMoreBtn1, FMoreBtnPos, Color.White);
            }

            if (FShowDead)
            {
                // At scale 0.7 the image's bottom edge lands exactly on the viewport bottom, 100
                // px from the left.
                ScreenManager.SpriteBatch.Draw(FDeadSoldier, new Vector2(100,
                        ScreenManager.GraphicsDevice.Viewport.Height - FDeadSoldier.Height * 0.7f), 
                        null, Color.White, 0.0f, Vector2.Zero, 0.7f, SpriteEffects.None, 1);
            }
            if (FShowVictory)
            {
                // Width*3/2 uses integer division and leaves a half-texture-width gap to the right
                // edge; the image sits 30 px above the bottom.
                ScreenManager.SpriteBatch.Draw(FVictorySoldier, new Vector2(
                        ScreenManager.GraphicsDevice.Viewport.Width - FVictorySoldier.Width*3/2, 
                        ScreenManager.GraphicsDevice.Viewport.Height - FVictorySoldier.Height-30),
                        null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 1);
            }

            ScreenManager.SpriteBatch.End();
        }
    }
}
