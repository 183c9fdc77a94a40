using System;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.SamplesFramework
{
    /// <summary>
    /// A screen with a physics world, stepped while the screen is uncovered and has the focus, and a
    /// camera on it.
    /// </summary>
    public class PhysicsGameScreen : TGameScreen
    {
        public World World { get; private set; }
        public Camera2D Camera { get; private set; }
        /// <summary>
        /// Whether bodies may be dragged by touch at the moment.
        /// </summary>
        public bool EnableDrag { get; set; }

        public override void LoadContent()
        {
            World = new World(Vector2.Zero);
            Camera = new Camera2D(ScreenManager.GraphicsDevice);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            if (!otherScreenHasFocus && !coveredByOtherScreen)
            {
                World.Step(Math.Min((float)gameTime.ElapsedGameTime.TotalSeconds, 1f / 30f));
            }
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
    }
}
