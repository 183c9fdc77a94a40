using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FarseerPhysics.SamplesFramework
{
    /// <summary>
    /// A texture and the point of it that is drawn at a body's position.
    /// </summary>
    public class Sprite
    {
        public Texture2D Texture { get; set; }
        public Vector2 Origin { get; set; }

        public Sprite()
        {
        }

        /// <summary>
        /// The origin is the texture's centre.
        /// </summary>
        public Sprite(Texture2D texture)
        {
            Texture = texture;
            Origin = new Vector2(texture.Width / 2f, texture.Height / 2f);
        }
    }
}
