using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace FarseerPhysics.SamplesFramework
{
    /// <summary>
    /// btnindex identifies which message box button was clicked.
    /// </summary>
    public delegate void TOnMsgboxBtnClicked(object sender, int btnindex);

    public delegate void TOnScreenExit(object sender);

    public delegate void TOnShowContent(object sender);

    public enum MouseButtons
    {
        LeftButton,
        MiddleButton,
        RightButton,
        ExtraButton1,
        ExtraButton2
    }

    /// <summary>
    /// Distinguishes a back-key exit from one the user chose.
    /// </summary>
    public enum TExitReason
    {
        BackKeyPressed,
        UserExit,
        LostFocus
    }

    /// <summary>
    /// Runs the stack of screens: updates them from the top down, hands the touches to the top screen
    /// and to those that popups leave uncovered, the lowest first, closes the top screen on the back
    /// key, tells it of a focus loss, and draws every screen that is not hidden, the lowest first.
    /// </summary>
    public class ScreenManager : DrawableGameComponent
    {
        private List<TGameScreen> FScreens = new List<TGameScreen>();
        private InputHelper FInput;
        private bool FBackDown;

        public SpriteBatch SpriteBatch { get; private set; }
        public LineBatch LineBatch { get; private set; }
        public SpriteFonts Fonts { get; private set; }

        public ContentManager Content
        {
            get { return Game.Content; }
        }

        public ScreenManager(Game game) : base(game)
        {
            FInput = new InputHelper(game);
            game.Deactivated += delegate (object sender, System.EventArgs e)
            {
                TGameScreen top = TopScreen();
                if (top != null)
                {
                    top.ExitScreen(TExitReason.LostFocus);
                }
            };
        }

        protected override void LoadContent()
        {
            SpriteBatch = new SpriteBatch(GraphicsDevice);
            LineBatch = new LineBatch(GraphicsDevice);
            Fonts = new SpriteFonts(Content);
        }

        /// <summary>
        /// The screen's content is loaded at once. A screen that exited before may be added again.
        /// </summary>
        public void AddScreen(TGameScreen screen)
        {
            FScreens.Add(screen);
            screen.Open(this);
        }

        public void RemoveScreen(TGameScreen screen)
        {
            if (FScreens.Remove(screen))
            {
                screen.Close();
            }
        }

        public TGameScreen[] GetScreens()
        {
            return FScreens.ToArray();
        }

        private TGameScreen TopScreen()
        {
            return FScreens.FindLast(screen => !screen.IsExiting);
        }

        public override void Update(GameTime gameTime)
        {
            List<TGameScreen> inputScreens = new List<TGameScreen>();
            bool otherScreenHasFocus = false;
            bool coveredByOtherScreen = false;
            TGameScreen[] screens = GetScreens();
            for (int i = screens.Length - 1; i >= 0; i--)
            {
                TGameScreen screen = screens[i];
                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
                if (screen.ScreenState == ScreenState.TransitionOn || screen.ScreenState == ScreenState.Active)
                {
                    if (!coveredByOtherScreen)
                    {
                        inputScreens.Insert(0, screen);
                    }
                    otherScreenHasFocus = true;
                    coveredByOtherScreen |= !screen.IsPopup;
                }
            }
            // The lowest first: TouchPanel.GetState ages the touches, so only its first caller in a
            // frame sees Pressed and Released.
            foreach (TGameScreen screen in inputScreens)
            {
                screen.HandleInput(FInput, gameTime);
            }
            bool backDown = Keyboard.GetState().IsKeyDown(Keys.Escape) || GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed;
            TGameScreen top = TopScreen();
            if (backDown && !FBackDown && top != null)
            {
                top.ExitScreen(TExitReason.BackKeyPressed);
            }
            FBackDown = backDown;
        }

        public override void Draw(GameTime gameTime)
        {
            foreach (TGameScreen screen in GetScreens())
            {
                if (screen.ScreenState != ScreenState.Hidden)
                {
                    screen.Draw(gameTime);
                }
            }
        }
    }
}
