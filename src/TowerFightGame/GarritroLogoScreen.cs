/*
 * Shows a splash logo on black that grows from scale 0.7 by 0.002 per update while staying centred
 * 20 pixels above the middle. The screen exits once 5 wall-clock seconds have passed since it was
 * constructed.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using FarseerPhysics.SamplesFramework;

namespace TowerFightGame
{
    public class GarritroLogoScreen : PhysicsGameScreen
    {
        Texture2D FLogo;
        Vector2 FLogoPos;
        DateTime FBeginTime;
        float FScale = 0.7f;

        public GarritroLogoScreen()
        {
            // The timer starts at construction, not when the screen is added.
            FBeginTime = DateTime.Now;
        }

        public override void LoadContent()
        {
            base.LoadContent();
            FLogo = ScreenManager.Content.Load<Texture2D>("Images/garritro_logo");
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // Growth is counted per Update call. At 60 updates a second, the 400 steps from 0.7 to
            // 1.5 take about 6.7 s, so the screen exits before the logo reaches full size. The
            // position is updated only while the logo grows.
            if (FScale < 1.5f)
            {
                FScale += 0.002f;

                // 计算logo pos
                FLogoPos = new Vector2((ScreenManager.GraphicsDevice.Viewport.Width - FLogo.Width * FScale) / 2, (ScreenManager.GraphicsDevice.Viewport.Height - FLogo.Height * FScale) / 2 - 20);
            }

            if ((DateTime.Now - FBeginTime).TotalSeconds >= 5)
            {
                // Called on every update after 5 s; ExitScreen returns early once the screen is
                // already exiting.
                ExitScreen();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            ScreenManager.GraphicsDevice.Clear(Color.Black);
            ScreenManager.SpriteBatch.Begin();
            ScreenManager.SpriteBatch.Draw(FLogo, FLogoPos, null, Color.White, 0.0f, Vector2.Zero, new Vector2(FScale, FScale), SpriteEffects.None, 0);
            ScreenManager.SpriteBatch.End();
            
        }

    }
} 
