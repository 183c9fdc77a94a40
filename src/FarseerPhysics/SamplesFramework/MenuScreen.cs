using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

namespace FarseerPhysics.SamplesFramework
{
    /// <summary>
    /// Kinds of menu entry: one that opens a screen, a divider, or one that exits.
    /// </summary>
    public enum EntryType
    {
        Screen,
        Separator,
        ExitItem
    }

    /// <summary>
    /// Lets a screen supply a title and detail text.
    /// </summary>
    public interface IDemoScreen
    {
        string GetTitle();
        string GetDetails();
    }
}
