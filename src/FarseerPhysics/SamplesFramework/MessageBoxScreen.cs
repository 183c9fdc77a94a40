/*
 * Shows a box image with two button images laid over it and reports which one was tapped. The
 * constructor keeps only asset names, LoadContent loads the three textures and centres the box,
 * HandleInput hit-tests finished touches against the buttons, and Draw paints everything at
 * offsets from the box's corner. Every report goes through RaiseClicked before the screen exits.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using TowerFightGame.GameLib.ScreenSystem;

namespace FarseerPhysics.SamplesFramework
{
    /// <summary>
    /// A box with two buttons. Lifting the finger on a button raises OnMsgboxBtnClicked with 0 or 1, the
    /// back key with -1, and the box closes.
    /// </summary>
    public class MessageBoxScreen : TGameScreen
    {
        private TDalvizaTexture2D FContent;
        private TDalvizaTexture2D FButton1;
        private TDalvizaTexture2D FButton2;
        private Vector2 FPosition;
        /// <summary>
        /// Starts empty, so Draw adds nothing unless extras are put in.
        /// </summary>
        private List<TDalvizaTexture2D> FAdditionalTexture = new List<TDalvizaTexture2D>();

        public event TOnMsgboxBtnClicked OnMsgboxBtnClicked;
        /// <summary>
        /// Raised inside the box's sprite batch, after the box is drawn.
        /// </summary>
        public event TOnShowContent OnShowContent;

        public object Tag { get; set; }

        public TDalvizaTexture2D Content
        {
            get { return FContent; }
        }

        /// <summary>
        /// Positions are relative to the box.
        /// </summary>
        public TDalvizaTexture2D Button1
        {
            get { return FButton1; }
        }

        public TDalvizaTexture2D Button2
        {
            get { return FButton2; }
        }

        /// <summary>
        /// The box's top left corner; LoadContent centres it.
        /// </summary>
        public Vector2 Position
        {
            get { return FPosition; }
            set { FPosition = value; }
        }

        /// <summary>
        /// Drawn over the box at their positions relative to it and at their scales.
        /// </summary>
        public List<TDalvizaTexture2D> AdditionalTexture
        {
            get { return FAdditionalTexture; }
            set { FAdditionalTexture = value; }
        }

        /// <summary>
        /// Textures are assigned in LoadContent, which must run before HandleInput or Draw read
        /// their sizes.
        /// </summary>
        public MessageBoxScreen(string contentTexture, string button1Texture, string button2Texture)
        {
            FContent = new TDalvizaTexture2D(contentTexture);
            FButton1 = new TDalvizaTexture2D(button1Texture);
            FButton2 = new TDalvizaTexture2D(button2Texture);
        }

        public override void LoadContent()
        {
            // Only these three are loaded; textures in AdditionalTexture need their Texture set by
            // the caller.
            foreach (TDalvizaTexture2D texture in new TDalvizaTexture2D[] { FContent, FButton1, FButton2 })
            {
                texture.Texture = ScreenManager.Content.Load<Texture2D>(texture.Name);
            }
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            // Integer division: a 480x800 viewport and a 300x200 box give (90, 300); a box larger
            // than the screen gets a negative corner.
            FPosition = new Vector2((viewport.Width - FContent.Texture.Width) / 2, (viewport.Height - FContent.Texture.Height) / 2);
        }

        public override void HandleInput(InputHelper input, GameTime gameTime)
        {
            // Only touches that end count, so a button fires once when the finger lifts, not while
            // it is held.
            foreach (TouchLocation touch in TouchPanel.GetState())
            {
                if (touch.State != TouchLocationState.Released)
                {
                    continue;
                }
                // The touch is converted to the client coordinates the box is drawn in before the
                // hit test.
                Vector2 position = AndroidScreenFix.ConvertToClient(ScreenManager, touch.Position);
                TDalvizaTexture2D[] buttons = new TDalvizaTexture2D[] { FButton1, FButton2 };
                for (int i = 0; i < buttons.Length; i++)
                {
                    // Button positions are offsets from the box, so a box at (90, 300) and a
                    // button at (20, 150) give a hit rectangle from (110, 450), sized by the
                    // unscaled texture.
                    Vector2 corner = FPosition + buttons[i].Position;
                    if (new Rectangle((int)corner.X, (int)corner.Y, buttons[i].Texture.Width, buttons[i].Texture.Height).Contains(position))
                    {
                        // Raising, exiting and returning at the first hit means one tap gives at
                        // most one click; where buttons overlap Button1 wins, and other touches in
                        // the frame are ignored.
                        RaiseClicked(i);
                        ExitScreen();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// With no handler attached the click is dropped.
        /// </summary>
        private void RaiseClicked(int btnindex)
        {
            if (OnMsgboxBtnClicked != null)
            {
                OnMsgboxBtnClicked(this, btnindex);
            }
        }

        /// <summary>
        /// The back key is a cancel: button index -1.
        /// </summary>
        protected override bool BeforeExitScreen(TExitReason reason)
        {
            // Other exit reasons raise nothing here.
            if (reason == TExitReason.BackKeyPressed)
            {
                RaiseClicked(-1);
            }
            return base.BeforeExitScreen(reason);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch batch = ScreenManager.SpriteBatch;
            batch.Begin();
            batch.Draw(FContent.Texture, FPosition, Color.White);
            batch.Draw(FButton1.Texture, FPosition + FButton1.Position, Color.White);
            batch.Draw(FButton2.Texture, FPosition + FButton2.Position, Color.White);
            foreach (TDalvizaTexture2D texture in FAdditionalTexture)
            {
                // The long overload applies Scaled about a zero origin, so a scaled extra grows
                // from its top left corner.
                batch.Draw(texture.Texture, FPosition + texture.Position, null, Color.White, 0, Vector2.Zero, texture.Scaled, SpriteEffects.None, 0);
            }
            // Handlers draw into the still open batch, before End.
            if (OnShowContent != null)
            {
                OnShowContent(this);
            }
            batch.End();
        }
    }
}
