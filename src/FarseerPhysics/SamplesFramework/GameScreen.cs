using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.SamplesFramework
{
    /// <summary>
    /// Lifecycle of a screen as it slides on, runs, slides off and is hidden.
    /// </summary>
    public enum ScreenState
    {
        TransitionOn,
        Active,
        TransitionOff,
        Hidden
    }

    public enum MaterialType
    {
        Blank,
        Dots,
        Squares,
        Waves,
        Pavement,
        Wood,
        Rock
    }
}
