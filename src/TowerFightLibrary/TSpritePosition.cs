/*
 * Pairs a sprite with an OriginPos vector in two public fields.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TowerFightLibrary.TowerGameScreen;

namespace TowerFightLibrary
{
    public class TSpritePosition
    {
        public TSpriteEx Sprite;
        public Vector2 OriginPos;
    }
}
