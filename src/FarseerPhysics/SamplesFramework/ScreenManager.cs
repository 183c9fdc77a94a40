using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace FarseerPhysics.SamplesFramework
{
    /// <summary>
    /// btnindex identifies which message box button was clicked.
    /// </summary>
    public delegate void TOnMsgboxBtnClicked(object sender, int btnindex);

    public delegate void TOnScreenExit(object sender);

    public delegate void TOnShowContent(object sender);

    public enum MouseButtons
    {
        LeftButton,
        MiddleButton,
        RightButton,
        ExtraButton1,
        ExtraButton2
    }

    /// <summary>
    /// Distinguishes a back-key exit from one the user chose.
    /// </summary>
    public enum TExitReason
    {
        BackKeyPressed,
        UserExit
    }
}
