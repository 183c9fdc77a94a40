/*
 * Presents a choice among three game rules as image items under a centred box, with a back button.
 * LoadContent builds the items, picks the image set by whether the culture is Chinese, marks the
 * current TTowerGameOptions.GameRule as selected and lays the items out in a centred column.
 * HandleInput reads the first touch each frame and highlights on press. On release over an item,
 * it stores that item's TGameRule tag, saves it through TTowerGameSettings and leaves the screen.
 * Draw renders the box, the items (tinted when selected) and the back button, which grows about
 * its centre when touched.
 */
using System;
using System.Collections.Generic;
using FarseerPhysics.SamplesFramework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using TowerFightGame;
using TowerFightGame.GameLib.ScreenSystem;

namespace TowerFightLibrary.TowerGameScreen
{
    /// <summary>
    /// One entry of the option list, shown either as text or as a texture. Its tag holds the value
    /// the entry stands for, and its rectangle is used both for drawing and for hit testing.
    /// </summary>
    public class TOptionItem
    {
        #region inner variants
        
        private Rectangle FRectangle;
        private string FText = "";
        private object FTag = null;
        private TOptionItemType FType = TOptionItemType.Item;
        private bool FIsSelected = false;
        private Texture2D FTexture = null;
        private Color FSelectedColor = Color.Tomato;
        private Color FNormalColor = Color.White;
        /// <summary>
        /// Draw scale, applied only to texture items.
        /// </summary>
        private float FScaled = 1;
        #endregion
        #region public properties

        public float Scaled { get { return FScaled; } set { FScaled = value; } }
        public Texture2D Texture { get { return FTexture; } set { FTexture = value; } }
        public Color SelectedColor { get { return FSelectedColor; } set { FSelectedColor = value; } }
        public Color NormalColor { get { return FNormalColor; } set { FNormalColor = value; } }
        public bool IsSelected { get { return FIsSelected; } set { FIsSelected = value; } }

        #endregion

        public TOptionItem(Texture2D texture, TOptionItemType type, bool selected, object tag)
        {
            // Text is set to null so that LoadContent treats this as an image item when measuring
            // it.
            FText = null;
            FType = type;
            FTag = tag;
            FIsSelected = selected;
            FTexture = texture;
        }
        public TOptionItem(string text, TOptionItemType type, bool selected, object tag)
        {
            FText = text;
            FType = type;
            FTag = tag;
            FIsSelected = selected;
        }
        public object Tag { get { return FTag; } set { FTag = value; } }
        public TOptionItemType Type { get { return FType; } }
        public string Text { get { return FText; } }
        public Rectangle Rectangle { get { return FRectangle; } set { FRectangle = value; } }
    }

    public class TOptionScreen : PhysicsGameScreen
    {
        #region inner private variants

        private float FTopOptionPos = 0;
        private float FSeparateSize = 10;
        private float FItemHeight = 0;
        private TOptionItem FSelectedItem = null;
        private SoundEffectEx FClickSound;
        private Texture2D FOptionBox;
        private List<TOptionItem> FOptions = new List<TOptionItem>();
        private TDalvizaTexture2D FBackButton;
        #endregion
        
        #region constructor
        public TOptionScreen()
        {
            FOptions.Clear();
        }
        #endregion

        #region override functions

        public override void HandleInput(InputHelper input, GameTime gameTime)
        {
            Vector2 TouchPosition = Vector2.Zero;
            TouchLocationState TouchState = TouchLocationState.Invalid;

            TouchCollection Tcoll = TouchPanel.GetState();
            if (Tcoll.Count>0)
            {
                // Only the first touch is used, converted to client coordinates for comparison
                // with the item rectangles.
                TouchPosition = AndroidScreenFix.ConvertToClient(ScreenManager,Tcoll[0].Position);
                TouchState = Tcoll[0].State;

                foreach (TOptionItem item in FOptions)
                {
                    // Only Item entries react. Their Tag is cast to TGameRule, so every Item must
                    // carry one.
                    if (item.Type == TOptionItemType.Item)
                    {
                        if (item.Rectangle.Contains((int)TouchPosition.X, (int)TouchPosition.Y))
                        {
                            // Pressing only highlights the item; the choice is committed when the
                            // touch is released inside it.
                            if (TouchState == TouchLocationState.Pressed)
                            {
                                FClickSound.Play();
                                item.IsSelected = true;
                            }
                            else if (TouchState == TouchLocationState.Released)
                            {
                                // Release stores the rule, writes it to the settings file and
                                // closes the screen. The back-button check below still runs for
                                // this frame's touch.
                                TTowerGameOptions.GameRule = (TGameRule)item.Tag;
                                TTowerGameSettings.SaveGameRule();
                                ExitScreen();
                                item.IsSelected = false;
                            }
                        }
                        else
                        {
                            // Touches outside an item clear its highlight unless it is the current
                            // rule, so the active rule stays marked.
                            if ((TGameRule)item.Tag != TTowerGameOptions.GameRule)
                            {
                                item.IsSelected = false;
                            }
                        }
                    }
                }

                // The hit area uses the unscaled texture size at the button's position.
                Rectangle rect = new Rectangle((int)FBackButton.Position.X, (int)FBackButton.Position.Y, FBackButton.Texture.Width, FBackButton.Texture.Height);
				if (rect.Contains (TouchPosition)) 
				{
					// Scale 1.1 marks the button as touched; Draw then tints it and grows it about
					// its centre.
					FBackButton.Scaled = 1.1f;
                    if (TouchState == TouchLocationState.Pressed)
                    {
                        FClickSound.Play();
					}
					else if (TouchState == TouchLocationState.Released)
					{
						// Leaves without changing the rule.
						ExitScreen ();
					}

				}else {
					FBackButton.Scaled = 1.00f;
				}			

            }
            base.HandleInput(input, gameTime);
        }
		public override void UnloadContent ()
		{
			// Releases the click sound created in LoadContent.
			FClickSound.Release ();
			base.UnloadContent ();
		}
        public override void LoadContent()
        {
            // Clearing the list stops a reload from duplicating items.
            FOptions.Clear();

            FClickSound = new SoundEffectEx("Sounds/space.wav");
            base.LoadContent();
			if (TowerFightLibrary.GameScreen.TUserPhoneState.IsChinese) {
				FOptionBox = ScreenManager.Content.Load<Texture2D> ("Images/gameoptions");
				FOptions.Add (new TOptionItem (ScreenManager.Content.Load<Texture2D> ("Images/bestofthree"), TOptionItemType.Item, TTowerGameOptions.GameRule == TGameRule.ThreeForTwo, TGameRule.ThreeForTwo));
				FOptions.Add (new TOptionItem (ScreenManager.Content.Load<Texture2D> ("Images/bestoffive"), TOptionItemType.Item, TTowerGameOptions.GameRule == TGameRule.FiveForThree, TGameRule.FiveForThree));
				FOptions.Add (new TOptionItem (ScreenManager.Content.Load<Texture2D> ("Images/bestofseven"), TOptionItemType.Item, TTowerGameOptions.GameRule == TGameRule.SevenForFour, TGameRule.SevenForFour));			
			} else {
				FOptionBox = ScreenManager.Content.Load<Texture2D> ("Images/gameoptions2");
				FOptions.Add (new TOptionItem (ScreenManager.Content.Load<Texture2D> ("Images/bestofthree2"), TOptionItemType.Item, TTowerGameOptions.GameRule == TGameRule.ThreeForTwo, TGameRule.ThreeForTwo));
				FOptions.Add (new TOptionItem (ScreenManager.Content.Load<Texture2D> ("Images/bestoffive2"), TOptionItemType.Item, TTowerGameOptions.GameRule == TGameRule.FiveForThree, TGameRule.FiveForThree));
				FOptions.Add (new TOptionItem (ScreenManager.Content.Load<Texture2D> ("Images/bestofseven2"), TOptionItemType.Item, TTowerGameOptions.GameRule == TGameRule.SevenForFour, TGameRule.SevenForFour));			
			}

            foreach (TOptionItem item in FOptions)
            {
                if (item.IsSelected)
                {
                    // Remembers the first item that matches the current rule.
                    FSelectedItem = item;
                    break;
                }
            }
            // top is the running offset below FTopOptionPos. Example: viewport height 480, item
            // height 60, FSeparateSize 10 and three items give FTopOptionPos = (480 - 70*3)/2 + 10
            // = 145. Each Item adds a further 20, so the rows start at 145, 235 and 325.
            float top = 0;

            // Row height comes from the first item: the height of "M" in the menu font for text,
            // otherwise its texture height. This needs at least one option.
            if (FOptions[0].Text != null)
            {
                FItemHeight = ScreenManager.Fonts.MenuSpriteFont.MeasureString("M").Y;
            }
            else
            {
                FItemHeight = FOptions[0].Texture.Height;
            }
            //get the top linenumber.
            FTopOptionPos = (ScreenManager.GraphicsDevice.Viewport.Height - (FItemHeight + FSeparateSize) * FOptions.Count) / 2 + 10;
            foreach (TOptionItem item in FOptions)
            {
                Vector2 size;
                if (item.Text != null)
                {
                    size = ScreenManager.Fonts.MenuSpriteFont.MeasureString(item.Text);
                }
                else
                {
                    size = new Vector2(item.Texture.Width, item.Texture.Height);
                }
                // Centres each item horizontally by its own measured width.
                item.Rectangle = new Rectangle((int)((ScreenManager.GraphicsDevice.Viewport.Width - size.X) / 2), (int)(FTopOptionPos + top), (int)size.X, (int)size.Y);
                top += FItemHeight + FSeparateSize;
                if (item.Type == TOptionItemType.Item)
                {
                    // Extra gap after Item entries, on top of the row height and the separator.
                    top += 20;
                }
            }

            FBackButton = new TDalvizaTexture2D("backbtn");
            FBackButton.Texture = ScreenManager.Content.Load<Texture2D>("Images/backbtn");
			// The back button sits 27 pixels from the left, with its top one and a half texture
			// heights above the bottom edge.
			FBackButton.Position = new Vector2 (27, ScreenManager.GraphicsDevice.Viewport.Height - FBackButton.Texture.Height*3/2);
			FBackButton.Scaled = 1.0f;



        }

        public override void Draw(GameTime gameTime)
        {
            // Base drawing comes first so the options render over it.
            base.Draw(gameTime);

            ScreenManager.SpriteBatch.Begin();
			// The box is centred and raised by 10 pixels.
			Vector2 p = new Vector2 ((ScreenManager.GraphicsDevice.Viewport.Width - FOptionBox.Width) / 2, (ScreenManager.GraphicsDevice.Viewport.Height -FOptionBox.Height )/ 2 - 10);
			ScreenManager.SpriteBatch.Draw (FOptionBox, p, Color.White);

            foreach (TOptionItem item in FOptions)
            {
                if (item.Texture==null)
                    ScreenManager.SpriteBatch.DrawString(ScreenManager.Fonts.MenuSpriteFont, item.Text, new Vector2(item.Rectangle.X, item.Rectangle.Y), item.IsSelected ? item.SelectedColor : item.NormalColor);
                else
                {
                    Color c = Color.White;
                    // Selected image items get a green tint; unselected ones draw untinted.
                    if (item.IsSelected) c = Color.FromNonPremultiplied(100,255,180,255);
                    ScreenManager.SpriteBatch.Draw(item.Texture, new Vector2(item.Rectangle.X, item.Rectangle.Y), null, c,0, Vector2.Zero, item.Scaled, SpriteEffects.None, 0); 
				}
            }

				            // Offsetting by half the extra size keeps a scaled button centred on
				            // its unscaled spot. At scale 1.1, a 60 by 40 texture shifts by 3 by 2
				            // pixels.
				            ScreenManager.SpriteBatch.Draw(FBackButton.Texture, FBackButton.Position-((FBackButton.Scaled-1)*new Vector2(FBackButton.Texture.Width,FBackButton.Texture.Height)*.5f), null, FBackButton.Scaled==1f?Color.White:Color.FromNonPremultiplied(100, 255, 180, 255), 0, new Vector2(0, 0), FBackButton.Scaled, SpriteEffects.None, 0);

            ScreenManager.SpriteBatch.End();
        }
        #endregion
    }
}
