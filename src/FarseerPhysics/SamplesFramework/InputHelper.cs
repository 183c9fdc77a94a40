using Microsoft.Xna.Framework;

namespace FarseerPhysics.SamplesFramework
{
    /// <summary>
    /// Handed to each screen's HandleInput; the screens read the touches from TouchPanel themselves.
    /// </summary>
    public class InputHelper
    {
        private Game FGame;

        public InputHelper(Game game)
        {
            FGame = game;
        }

        /// <summary>
        /// Shows or hides the mouse pointer over the game's window.
        /// </summary>
        public bool ShowCursor
        {
            get { return FGame.IsMouseVisible; }
            set { FGame.IsMouseVisible = value; }
        }
    }
}
