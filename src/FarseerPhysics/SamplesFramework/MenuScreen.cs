/*
 * Builds and runs a menu of image entries. AddMenuItem collects entries, LoadContent loads their
 * textures when the manager opens the screen, and Update lays them out each frame as a column and
 * slides them in once StartAnim has run. HandleInput tracks which entry is under a held finger and
 * acts on it when the finger lifts. Draw paints the title and the entries, showing the held one
 * pressed. ScreenManager calls Update before HandleInput and Draw in each frame, and Update sets
 * the positions that both of them use.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using TowerFightGame.GameLib.ScreenSystem;

namespace FarseerPhysics.SamplesFramework
{
    /// <summary>
    /// Screen entries open their screen and ExitItem entries end the program. Separator entries are
    /// laid out and drawn but do nothing when touched.
    /// </summary>
    public enum EntryType
    {
        Screen,
        Separator,
        ExitItem
    }

    public interface IDemoScreen
    {
        string GetTitle();
        string GetDetails();
    }

    /// <summary>
    /// The main menu: a title and a column of entries, each a texture that shows its second texture
    /// while touched. Lifting the finger on an entry opens its screen, or ends the program for an exit
    /// entry. It lies over the background as a popup, so the background reads the touches first and
    /// the menu sees a lifted finger as gone.
    /// </summary>
    public class MenuScreen : TGameScreen
    {
        /// <summary>
        /// Gap in pixels between entries, also counted in the sum that centres the column.
        /// </summary>
        private const int FEntrySpace = 10;
        /// <summary>
        /// Each entry slides in from the right over this time, 0.1 s after the one above it.
        /// </summary>
        private const double FSlideSeconds = 0.5;

        /// <summary>
        /// Only Normal is given a position, and Pressed is drawn at that same spot. Screen is used
        /// only when Type is Screen.
        /// </summary>
        private class TMenuEntry
        {
            public TDalvizaTexture2D Normal;
            public TDalvizaTexture2D Pressed;
            public EntryType Type;
            public TGameScreen Screen;
        }

        private string FTitle;
        private List<TMenuEntry> FEntries = new List<TMenuEntry>();
        /// <summary>
        /// Null until StartAnim; it is measured with the wall clock, not with GameTime.
        /// </summary>
        private DateTime? FAnimStart;
        /// <summary>
        /// Index of the entry under a held finger in the last input pass, or -1; Draw shows its
        /// pressed texture.
        /// </summary>
        private int FTouchedEntry = -1;

        public MenuScreen(string title)
        {
            FTitle = title;
            IsPopup = true;
        }

        public void AddMenuItem(string texture, string pressedTexture, EntryType type, TGameScreen screen)
        {
            TMenuEntry entry = new TMenuEntry();
            entry.Normal = new TDalvizaTexture2D(texture);
            entry.Pressed = new TDalvizaTexture2D(pressedTexture);
            entry.Type = type;
            entry.Screen = screen;
            FEntries.Add(entry);
        }

        /// <summary>
        /// Starts the entries' entrance; until then they wait off the screen.
        /// </summary>
        public void StartAnim()
        {
            FAnimStart = DateTime.Now;
        }

        /// <summary>
        /// Loads both textures of each entry by the names given to AddMenuItem. It runs when the
        /// manager opens the screen, so this loop covers only entries added before then.
        /// </summary>
        public override void LoadContent()
        {
            foreach (TMenuEntry entry in FEntries)
            {
                entry.Normal.Texture = ScreenManager.Content.Load<Texture2D>(entry.Normal.Name);
                entry.Pressed.Texture = ScreenManager.Content.Load<Texture2D>(entry.Pressed.Name);
            }
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            // Starting at the middle plus 20 and stepping back half of each entry's height and gap
            // centres the column 20 pixels low. With a 480-pixel viewport and three 60-pixel
            // entries, top = 260 - 3 × 35 = 155, giving rows at 155, 225 and 295.
            float top = viewport.Height / 2f + 20;
            foreach (TMenuEntry entry in FEntries)
            {
                top -= (entry.Normal.Texture.Height + FEntrySpace) / 2f;
            }
            for (int i = 0; i < FEntries.Count; i++)
            {
                Texture2D texture = FEntries[i].Normal.Texture;
                double slide = 1;
                if (FAnimStart.HasValue)
                {
                    // Entry i starts 0.1 s after the one above it. For entry 2 at 0.45 s, (0.45 -
                    // 0.2) / 0.5 = 0.5, so slide is 0.5; before StartAnim, slide stays 1.
                    slide = 1 - MathHelper.Clamp((float)(((DateTime.Now - FAnimStart.Value).TotalSeconds - i * 0.1) / FSlideSeconds), 0, 1);
                }
                // Squaring slide eases the entrance. Slide 0.5 puts the entry a quarter of the
                // viewport width right of centre, and slide 1 puts it a full width away, off the
                // screen.
                FEntries[i].Normal.Position = new Vector2((float)((viewport.Width - texture.Width) / 2 + slide * slide * viewport.Width), top);
                top += texture.Height + FEntrySpace;
            }
        }

        public override void HandleInput(InputHelper input, GameTime gameTime)
        {
            // Reads the touch panel directly rather than through the InputHelper. The last held
            // touch decides touchedEntry, so if that touch is off every entry the result is -1.
            TouchCollection touches = TouchPanel.GetState();
            int touchedEntry = -1;
            bool held = false;
            foreach (TouchLocation touch in touches)
            {
                if (touch.State == TouchLocationState.Pressed || touch.State == TouchLocationState.Moved)
                {
                    held = true;
                    touchedEntry = EntryAt(AndroidScreenFix.ConvertToClient(ScreenManager, touch.Position));
                }
            }
            // A finger counts as lifted once no touch is held, and the entry under it in the
            // previous pass is acted on. Sliding off an entry before lifting therefore cancels it.
            if (!held && FTouchedEntry >= 0)
            {
                TMenuEntry entry = FEntries[FTouchedEntry];
                FTouchedEntry = -1;
                if (entry.Type == EntryType.ExitItem)
                {
                    ScreenManager.Game.Exit();
                }
                else if (entry.Type == EntryType.Screen)
                {
                    ScreenManager.AddScreen(entry.Screen);
                }
                return;
            }
            FTouchedEntry = touchedEntry;
        }

        private int EntryAt(Vector2 position)
        {
            for (int i = 0; i < FEntries.Count; i++)
            {
                TDalvizaTexture2D entry = FEntries[i].Normal;
                // Hit boxes use the Normal texture's size at its position, cut to whole pixels.
                // The first entry containing the point wins.
                if (new Rectangle((int)entry.Position.X, (int)entry.Position.Y, entry.Texture.Width, entry.Texture.Height).Contains(position))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// The back key on the main menu ends the program.
        /// </summary>
        protected override bool BeforeExitScreen(TExitReason reason)
        {
            if (reason == TExitReason.BackKeyPressed)
            {
                // Asks the game to exit; the base still answers true, so the screen also starts
                // its own exit.
                ScreenManager.Game.Exit();
            }
            return base.BeforeExitScreen(reason);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteFont font = ScreenManager.Fonts.MenuSpriteFont;
            ScreenManager.SpriteBatch.Begin();
            // The title is centred horizontally, 20 pixels from the top.
            ScreenManager.SpriteBatch.DrawString(font, FTitle, new Vector2((ScreenManager.GraphicsDevice.Viewport.Width - font.MeasureString(FTitle).X) / 2, 20), Color.White);
            for (int i = 0; i < FEntries.Count; i++)
            {
                TMenuEntry entry = FEntries[i];
                ScreenManager.SpriteBatch.Draw(i == FTouchedEntry ? entry.Pressed.Texture : entry.Normal.Texture, entry.Normal.Position, Color.White);
            }
            ScreenManager.SpriteBatch.End();
        }
    }
}
