// Stand-in for the phone's touch screen (no Android API of this name). MonoGame DesktopGL makes no
// touches from the mouse, so the left mouse button is handed to TouchPanel as one finger each frame;
// tests touch chosen points through Touch. The pointer is read from MonoGame's SDL, whose window state
// follows a drag (MonoGame's Mouse keeps the position of the press while a button is held).
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;

namespace Android.Views
{
    public static class TouchScreen
    {
        const int FFinger = 1;

        static readonly MethodInfo FAddEvent = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.NonPublic | BindingFlags.Static,
            null, new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) }, null);

        /// <summary>
        /// The finger goes down (Pressed), moves (Moved) or lifts (Released) at a point of the screen.
        /// </summary>
        public static void Touch(TouchLocationState state, Vector2 position)
        {
            FAddEvent.Invoke(null, new object[] { FFinger, state, position });
        }

        /// <summary>
        /// From now on the running game's mouse is the finger.
        /// </summary>
        public static void FollowMouse()
        {
            Game game = (Game)typeof(Game).GetProperty("Instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            game.Components.Add(new TMouseFinger(game));
        }

        class TMouseFinger : GameComponent
        {
            bool FDown;
            Vector2 FLast;

            public TMouseFinger(Game game) : base(game)
            {
                UpdateOrder = int.MinValue;
            }

            [DllImport("libSDL2-2.0.so.0")]
            static extern uint SDL_GetMouseState(out int x, out int y);

            public override void Update(GameTime gameTime)
            {
                uint buttons = SDL_GetMouseState(out int x, out int y);
                Vector2 position = new Vector2(x, y);
                bool down = (buttons & 1) != 0;
                if (down && !FDown)
                    Touch(TouchLocationState.Pressed, position);
                else if (down && position != FLast)
                    Touch(TouchLocationState.Moved, position);
                else if (!down && FDown)
                    Touch(TouchLocationState.Released, FLast);
                FDown = down;
                FLast = position;
            }
        }
    }
}
