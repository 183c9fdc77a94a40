/*
 * Loads one of four sky textures, chosen by the current second modulo 4, and draws it fixed to the
 * bottom of the screen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using FarseerPhysics.SamplesFramework;

namespace TowerFightLibrary.TowerGameScreen
{
public class TGround
	{
		ScreenManager FScreenMgr;
		Texture2D FTexture;
		Vector2 FOffset;
		public Texture2D Texture
		{
			get{return FTexture;}
		}
		public TGround(ScreenManager ScreenMgr)
		{
			FScreenMgr=ScreenMgr ;
			int dtime=DateTime.Now.Second%4;
			FTexture=ScreenMgr.Content.Load<Texture2D>("Objects/sky"+dtime);
			// Puts the texture's bottom edge 50 pixels below the viewport. For example, a
			// 600-pixel texture on a 480-pixel viewport is drawn at y = -70.
			FOffset=new Vector2(0,ScreenMgr.GraphicsDevice.Viewport.Height-FTexture.Height+50);
		}


		public virtual void Draw()
		{
			
			FScreenMgr.SpriteBatch.Draw(FTexture,FOffset,Color.White);
		}
	}
}
