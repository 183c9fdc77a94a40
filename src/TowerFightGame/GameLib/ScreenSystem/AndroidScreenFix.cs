/*
 * Scales a touch point from display-mode pixels to viewport pixels, each axis by its own ratio.
 * For example, with a 1280×720 display and an 800×480 viewport, (640, 360) becomes (400, 240).
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Android.Content;
using FarseerPhysics.SamplesFramework;

namespace TowerFightGame.GameLib.ScreenSystem
{
    public class AndroidScreenFix
    {
        // Point转换到新窗口坐标
        public static Vector2 ConvertToClient(ScreenManager scrnmgr, Vector2 point)
        {
            int adaptw = scrnmgr.GraphicsDevice.Adapter.CurrentDisplayMode.Width;
            int adapth = scrnmgr.GraphicsDevice.Adapter.CurrentDisplayMode.Height;

            int newscrw = scrnmgr.GraphicsDevice.Viewport.Width;
            int newscrh = scrnmgr.GraphicsDevice.Viewport.Height;

            return new Vector2((1.0f * point.X * newscrw) / adaptw, (1.0f * point.Y * newscrh) / adapth);
        }
    }
}
