using System;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.SamplesFramework
{
    /// <summary>
    /// Lifecycle of a screen as it slides on, runs, slides off and is hidden.
    /// </summary>
    public enum ScreenState
    {
        TransitionOn,
        Active,
        TransitionOff,
        Hidden
    }

    public enum MaterialType
    {
        Blank,
        Dots,
        Squares,
        Waves,
        Pavement,
        Wood,
        Rock
    }

    /// <summary>
    /// A layer of the game. The screen manager stacks the screens, updates them, hands the touches to
    /// the top ones and draws those that are not hidden.
    /// </summary>
    public abstract class TGameScreen
    {
        private ScreenState FScreenState = ScreenState.TransitionOn;
        /// <summary>
        /// 1 is off the screen, 0 fully on it.
        /// </summary>
        private float FTransitionPosition = 1;
        private bool FIsExiting;

        public event TOnScreenExit OnScreenExit;

        public ScreenManager ScreenManager { get; private set; }
        public TimeSpan TransitionOnTime { get; protected set; }
        public TimeSpan TransitionOffTime { get; protected set; }
        /// <summary>
        /// A popup leaves the screens below it uncovered, and they get the touches before it does.
        /// </summary>
        public bool IsPopup { get; protected set; }

        public ScreenState ScreenState
        {
            get { return FScreenState; }
        }

        public bool IsExiting
        {
            get { return FIsExiting; }
        }

        public virtual void LoadContent()
        {
        }

        public virtual void UnloadContent()
        {
        }

        public virtual void HandleInput(InputHelper input, GameTime gameTime)
        {
        }

        public virtual void Draw(GameTime gameTime)
        {
        }

        /// <summary>
        /// An exiting screen transitions off and is then removed; a covered one transitions off to
        /// hidden, an uncovered one on to active.
        /// </summary>
        public virtual void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            if (FIsExiting)
            {
                FScreenState = ScreenState.TransitionOff;
                if (!UpdateTransition(gameTime, TransitionOffTime, 1))
                {
                    ScreenManager.RemoveScreen(this);
                }
            }
            else if (coveredByOtherScreen)
            {
                FScreenState = UpdateTransition(gameTime, TransitionOffTime, 1) ? ScreenState.TransitionOff : ScreenState.Hidden;
            }
            else
            {
                FScreenState = UpdateTransition(gameTime, TransitionOnTime, -1) ? ScreenState.TransitionOn : ScreenState.Active;
            }
        }

        /// <summary>
        /// True while the transition is still under way.
        /// </summary>
        private bool UpdateTransition(GameTime gameTime, TimeSpan time, int direction)
        {
            float delta = time == TimeSpan.Zero ? 1 : (float)(gameTime.ElapsedGameTime.TotalMilliseconds / time.TotalMilliseconds);
            FTransitionPosition = MathHelper.Clamp(FTransitionPosition + delta * direction, 0, 1);
            return FTransitionPosition > 0 && FTransitionPosition < 1;
        }

        public void ExitScreen()
        {
            ExitScreen(TExitReason.UserExit);
        }

        /// <summary>
        /// Asks BeforeExitScreen; on true the screen transitions off and is removed. A focus loss only
        /// asks, and no screen closes on it.
        /// </summary>
        internal void ExitScreen(TExitReason reason)
        {
            if (FIsExiting || !BeforeExitScreen(reason) || reason == TExitReason.LostFocus)
            {
                return;
            }
            FIsExiting = true;
            if (TransitionOffTime == TimeSpan.Zero)
            {
                ScreenManager.RemoveScreen(this);
            }
        }

        /// <summary>
        /// Answers whether the screen may close for this reason.
        /// </summary>
        protected virtual bool BeforeExitScreen(TExitReason reason)
        {
            return true;
        }

        /// <summary>
        /// A screen that exited before comes back as a new one.
        /// </summary>
        internal void Open(ScreenManager manager)
        {
            ScreenManager = manager;
            FIsExiting = false;
            FScreenState = ScreenState.TransitionOn;
            FTransitionPosition = 1;
            LoadContent();
        }

        internal void Close()
        {
            UnloadContent();
            if (OnScreenExit != null)
            {
                OnScreenExit(this);
            }
        }
    }
}
