/*
 * A timed ad screen that shows the ad panel on load and exits itself once ten seconds have passed
 * since construction.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

using FarseerPhysics.SamplesFramework;
using TowerFightGame;

namespace TowerFightLibrary.TowerGameScreen
{
	public class TTrialUserScreen:TGameScreen
	{
		DateTime FBeginTime;
		public TTrialUserScreen()
		{
			FBeginTime=DateTime.Now;
		}

		public override void LoadContent()
		{
			TowerFightGame.Activity1.FAdPanel.Visibility=Android.Views.ViewStates.Visible;
		}

		public override void Update(Microsoft.Xna.Framework.GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
		{
			base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
			if((DateTime.Now-FBeginTime).TotalSeconds>10)
			{
				ExitScreen();
			}
		}

		public override void Draw(GameTime gameTime)
		{
			base.Draw(gameTime);
			TimeSpan ts=DateTime.Now-FBeginTime;
			ScreenManager.SpriteBatch.Begin();
			// The countdown truncates: at 0.3 seconds elapsed it shows 9, and at 9.5 seconds it
			// shows 0.
			ScreenManager.SpriteBatch.DrawString(ScreenManager.Fonts.DetailsFont,string.Format("{0}",(int)(10-ts.TotalSeconds)),new Vector2(ScreenManager.GraphicsDevice.Viewport.Width-50,20),Color.White);
			ScreenManager.SpriteBatch.DrawString(ScreenManager.Fonts.VersionFont, "Click ad to remove this screen.", new Vector2(10, ScreenManager.GraphicsDevice.Viewport.Height-60), Color.White);
			ScreenManager.SpriteBatch.End();
		}
	}
}
