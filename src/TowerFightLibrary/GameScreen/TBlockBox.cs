/*
 * Keeps a player's blocks that are outside the physics world, grouped into stacks by each block's
 * Name plus Tag, and draws each stack as one sprite with its count beside it. AddBlock and
 * RemoveBlock maintain the groups and recompute a total width. Draw lays the stacks out in a row,
 * left to right for keys ending in "Play1" and right to left for keys ending in "Play2", and
 * writes each block's body position as it goes. HandleInput hit-tests touches against the physics
 * world, so a touch can only match a box block at the position the last Draw gave its body.
 * LoadContent must run before Draw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.SamplesFramework;
using TowerFightLibrary.TowerGameScreen;
using TowerFightGame.GameLib.ScreenSystem;
using Microsoft.Xna.Framework.Input.Touch;
using FarseerPhysics.Common;

namespace TowerFightLibrary.GameScreen
{
    /// <summary>
    /// Tower Fight Game block box that holds the blocks of a player which are not in the world.
    /// </summary>
    public class TBlockBox
    {
        private Rectangle FRectangle;                           //The Display Rectangle
        private Texture2D FDisplayTexture, FBoxBorderTexture;   //The background and border textures of the box
        private ScreenManager FScrnMgr;
        /// <summary>
        /// Horizontal shift in display units, added to both row starting points in Draw.
        /// </summary>
        private int FOffset;
        /// <summary>
        /// Set or get World Range
        /// </summary>
        private Vector2 FWorldRange;
        public Vector2 WorldRange
        {
            get { return FWorldRange; }
            set { FWorldRange = value; }
        }
        public Rectangle Rectangle { get { return FRectangle; } set { FRectangle=value; } }

        public event TOnBlockMovedOut OnBlockMovedOut;
        private string FTextureName = "";

        /// <summary>
        /// Maps Name+Tag to the blocks of that kind. RemoveBlock drops a key once its list is
        /// empty, so every stored list holds at least one block; CalculateTotalWidth and Draw rely
        /// on this when they read element 0.
        /// </summary>
        private Dictionary<string,List<TSpriteEx>> FBlocks = new Dictionary<string,List<TSpriteEx>>();
        /// <summary>
        /// Private Block Box constructure. 
        /// </summary>
        /// <param name="World"></param>
        /// <param name="Scrnmgr"></param>
        public TBlockBox(World World,ScreenManager Scrnmgr,string TextureName)
        {
            FScrnMgr = Scrnmgr;
            FTextureName = TextureName;
            FWorld = World;
        }
        /// <summary>
        /// Clear all blocks;
        /// </summary>
        public void Clear()
        {
            FBlocks.Clear();
        }
        /// <summary>
        /// Add a block to the Private Dictionary
        /// </summary>
        /// <param name="block"></param>
        public void AddBlock(TSpriteEx block)
        {
            // Blocks with equal Name and Tag share one list, and the first block of a kind creates
            // that list.
            if(!FBlocks.ContainsKey(block.Name+block.Tag))
                FBlocks.Add(block.Name+block.Tag, new List<TSpriteEx>());
            FBlocks[block.Name + block.Tag].Add(block);
            // CalculateTotalWidth and Draw size each stack from its first block's texture times
            // SmallScale, so these settings feed the layout.
            block.Body.Rotation = 0;
            block.IsInWorld = false;
            block.SmallScale = 0.5f;
            CalculateTotalWidth();
        }
        private int FBlocksTotalWidth = 10;
        private int FBlockSpace = 10;
        private void CalculateTotalWidth()
        {
            // Starts at 10 and adds, for each group, the first block's scaled texture width plus
            // FBlockSpace. For example, two groups with 80 and 60 pixel textures at SmallScale 0.5
            // give 10 + (40+10) + (30+10) = 100.
            FBlocksTotalWidth = 10;
            foreach (KeyValuePair<string, List<TSpriteEx>> item in FBlocks)
            {
                int width = (int)(item.Value[0].Texture.Width*item.Value[0].SmallScale);
                FBlocksTotalWidth +=width + FBlockSpace;
            }
        }
        /// <summary>
        /// Remove a block from dictionary. The block is not alwasy remove from the list. 
        /// It depends the count of it's pack is zero or not.
        /// </summary>
        /// <param name="block"></param>
        public void RemoveBlock(TSpriteEx block)
        {
            if (FBlocks.ContainsKey(block.Name+block.Tag))
            {
                FBlocks[block.Name+block.Tag].Remove(block);
                // The key is removed only when its count reaches zero.
                if (FBlocks[block.Name + block.Tag].Count == 0)
                    FBlocks.Remove(block.Name + block.Tag);
                CalculateTotalWidth();
            }
        }
        private World FWorld;
        public virtual void HandleInput(InputHelper input,TouchCollection tc)
        {
            // Only the first two touches are examined.
            for (int i =0; i < tc.Count && i < 2; i++)
            {
                TouchLocation touchLocation = tc[i];
                // Screen coordinates are converted to client coordinates and then to simulation
                // units, the same space as the body positions set in Draw.
                Vector2 touchPosition = AndroidScreenFix.ConvertToClient(FScrnMgr,touchLocation.Position);
                Vector2 worldPosition = ConvertUnits.ToSimUnits(touchPosition);
                // Only the frame in which a touch begins counts.
                if (touchLocation.State == TouchLocationState.Pressed)
                {
                    Fixture f = FWorld.TestPoint(worldPosition);
                    if (f != null)
                    {
                        if (f.Body != null)
                        {
                            if (f.Body.ContainerSprite!=null)
                            {
                                // Fires only for sprites marked as out of the world, and only when
                                // a handler is attached.
                                if((!(f.Body.ContainerSprite as TSpriteEx).IsInWorld) && (this.OnBlockMovedOut!=null))
                                    OnBlockMovedOut(this,f.Body.ContainerSprite as TSpriteEx);
                            }
                        }
                    }
                }
            }
        }
        public virtual void HandleInput(InputHelper input)
        {
        }
        public virtual void LoadContent()
        {
            // The border texture's name is the box texture's name with "2" appended.
            FDisplayTexture = FScrnMgr.Content.Load<Texture2D>(FTextureName);
            FBoxBorderTexture = FScrnMgr.Content.Load<Texture2D>(FTextureName + "2");
        }

        public virtual void UnLoadContent()
        { 
            
        }
        /// <summary>
        /// Draw the block box.
        /// </summary>
        public virtual void Draw()
        {
            // Expects the caller to have begun the SpriteBatch. The row cursors are in simulation
            // units: player 1 starts 0.5 from the left edge and player 2 starts 0.5 from the right
            // edge, and both are shifted by FOffset.
            float player1X=0.5f, y=0.3f;
            player1X += ConvertUnits.ToSimUnits(FOffset);
            float player2X = ConvertUnits.ToSimUnits(FScrnMgr.GraphicsDevice.Viewport.Width) - 0.5f + ConvertUnits.ToSimUnits(FOffset);
            FScrnMgr.SpriteBatch.Draw(FDisplayTexture, FRectangle, Color.White);
            foreach (KeyValuePair<string, List<TSpriteEx>> item in FBlocks)
            {
                Vector2 size = item.Value[0].Size;
                // The vertical offset comes from the rectangle's height only, not its Y, and uses
                // the first block's scaled texture height.
                y = ConvertUnits.ToSimUnits((FRectangle.Height - item.Value[0].Texture.Height * item.Value[0].SmallScale) / 2);
                foreach (TSpriteEx block in item.Value)
                {
                    // Every block in a group gets the same position, so they are stacked on one
                    // slot. Keys ending in neither suffix keep their old positions.
                    if (item.Key.EndsWith("Play1"))
                        block.Body.Position = new Vector2(player1X + size.X / 2, y + size.Y / 2);
                    else if (item.Key.EndsWith("Play2"))
                        block.Body.Position = new Vector2(player2X - size.X / 2, y + size.Y / 2);
                }
                // Only the first block of each stack is drawn, with the stack's count written at
                // its body position.
                item.Value[0].Draw();
                FScrnMgr.SpriteBatch.DrawString(FScrnMgr.Fonts.QuartzFont, String.Format("{0}", item.Value.Count), ConvertUnits.ToDisplayUnits(item.Value[0].Body.Position), Color.NavajoWhite);
                // Moves the cursor on by the block width plus the spacing; player 2's row grows
                // leftward.
                if (item.Key.EndsWith("Play1"))
                    player1X += size.X + ConvertUnits.ToSimUnits(FBlockSpace);
                else if (item.Key.EndsWith("Play2"))
                    player2X -= size.X + ConvertUnits.ToSimUnits(FBlockSpace);
            }
            // The border is drawn last so it sits over the blocks.
            FScrnMgr.SpriteBatch.Draw(FBoxBorderTexture, FRectangle, Color.White);
        }
    }
}
