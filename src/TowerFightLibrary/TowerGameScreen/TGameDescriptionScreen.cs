/*
 * Shows a full-screen description image until the first touch is pressed, then plays a click and
 * closes. The click sound is released as the screen exits.
 */
using FarseerPhysics.SamplesFramework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using TowerFightGame;

namespace TowerFightLibrary.TowerGameScreen
{
    public class TGameDescriptionScreen :PhysicsGameScreen
    {
		#region override functions
        private Texture2D FDescImage = null;
		private SoundEffectEx FClickSound = null;
		public override void LoadContent ()
		{
			FDescImage = ScreenManager.Content.Load<Texture2D> ("Images/gamedescription");
			FClickSound = new SoundEffectEx("Sounds/space.wav");
			base.LoadContent ();
		}
		/// <summary>
		/// Releases the sound loaded in LoadContent before the base exit logic runs.
		/// </summary>
		protected override bool BeforeExitScreen (FarseerPhysics.SamplesFramework.TExitReason reason)
		{
			FClickSound.Release();	
			return base.BeforeExitScreen (reason);
		}
		public override void HandleInput (FarseerPhysics.SamplesFramework.InputHelper input, Microsoft.Xna.Framework.GameTime gameTime)
		{
			TouchLocationState TouchState=TouchLocationState.Invalid;

            TouchCollection Tcoll = TouchPanel.GetState();
			if (Tcoll.Count > 0)
			{
				// Only the first touch's state is read; with no touch, it stays Invalid.
				TouchState = Tcoll[0].State;
			}

			//Run at Touch State
			if (TouchState == TouchLocationState.Pressed)
			{
				FClickSound.Play();
				ExitScreen();
			}
			base.HandleInput (input, gameTime);
		}
		public override void Draw (GameTime gameTime)
		{
			ScreenManager.SpriteBatch.Begin ();
			ScreenManager.SpriteBatch.Draw (FDescImage, this.ScreenManager.GraphicsDevice.Viewport.Bounds, Color.White);
			ScreenManager.SpriteBatch.End ();
			// Base drawing runs after the image, so anything it draws lands on top.
			base.Draw (gameTime);

		}
		#endregion
    }
}
