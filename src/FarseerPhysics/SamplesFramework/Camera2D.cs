using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FarseerPhysics.SamplesFramework
{
    /// <summary>
    /// Puts the world's origin at the centre of the screen, with Y down as on the screen.
    /// </summary>
    public class Camera2D
    {
        private GraphicsDevice FGraphics;

        public Camera2D(GraphicsDevice graphics)
        {
            FGraphics = graphics;
        }

        private Vector2 ScreenCentre
        {
            get { return new Vector2(FGraphics.Viewport.Width / 2f, FGraphics.Viewport.Height / 2f); }
        }

        /// <summary>
        /// For a sprite batch that draws at display units from the world's origin.
        /// </summary>
        public Matrix View
        {
            get { return Matrix.CreateTranslation(ScreenCentre.X, ScreenCentre.Y, 0); }
        }

        public Matrix SimView
        {
            get
            {
                Vector2 centre = ConvertUnits.ToSimUnits(ScreenCentre);
                return Matrix.CreateTranslation(centre.X, centre.Y, 0);
            }
        }

        public Matrix SimProjection
        {
            get { return Matrix.CreateOrthographicOffCenter(0, ConvertUnits.ToSimUnits(FGraphics.Viewport.Width), ConvertUnits.ToSimUnits(FGraphics.Viewport.Height), 0, 0, 1); }
        }

        public Vector2 ConvertScreenToWorld(Vector2 location)
        {
            return ConvertUnits.ToSimUnits(location - ScreenCentre);
        }

        public Vector2 ConvertWorldToScreen(Vector2 location)
        {
            return ConvertUnits.ToDisplayUnits(location) + ScreenCentre;
        }
    }
}
