/*
 * Loads four sprite fonts in the constructor and keeps them for the screens to read; nothing
 * outside can replace them.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace FarseerPhysics.SamplesFramework
{
    /// <summary>
    /// The fonts of the content.
    /// </summary>
    public class SpriteFonts
    {
        public SpriteFont VersionFont { get; private set; }
        public SpriteFont QuartzFont { get; private set; }
        public SpriteFont MenuSpriteFont { get; private set; }
        public SpriteFont DetailsFont { get; private set; }

        public SpriteFonts(ContentManager content)
        {
            // Names are relative to the content manager's root; a missing asset makes Load throw,
            // so no object is built.
            VersionFont = content.Load<SpriteFont>("Fonts/versionFont");
            QuartzFont = content.Load<SpriteFont>("Fonts/quartzFont");
            MenuSpriteFont = content.Load<SpriteFont>("Fonts/menuFont");
            DetailsFont = content.Load<SpriteFont>("Fonts/detailsFont");
        }
    }
}
