/*
 * Wraps a Farseer body and a texture into a drawable sprite whose collision shape can be traced
 * from an image. The name-based constructor loads a physics texture, turns its pixels into convex
 * polygons and builds a compound body. The other constructors wrap an existing body, and each
 * constructor links the body back through ContainerSprite. Draw places the texture at the body's
 * position and rotation, and Update raises OnSpriteDead once the time since Live passes
 * LifePeriod.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using FarseerPhysics.SamplesFramework;
using FarseerPhysics.Common.PolygonManipulation;
using FarseerPhysics.Collision.Shapes;



namespace TowerFightLibrary.TowerGameScreen
{
	public delegate void TOnSpriteDead(object sender);
	public class TSpriteEx:Sprite
	{
		private Body FBody;
		private ScreenManager FScreenMgr;
		private DateTime FLifeStart;
		
		public event TOnSpriteDead OnSpriteDead;
		public string Name{get{return FName;}}
		public float SmallScale{get{return FSmallScale;}set{FSmallScale=value;}}
		public bool IsInWorld{get{return FIsInWorld;}set{FIsInWorld=value;}}
		object FTag;
		public object Tag{get{return FTag;}set{FTag=value;}}

		public bool Enabled{get{return FBody.Enabled;}set{FBody.Enabled=value;}}
		protected ScreenManager ScreenMgr{get{return FScreenMgr;}}
		public float Scale{get{return FScale;}set{FScale=value;}}
		public int LifePeriod{get{return FLifePeriod;}set{FLifePeriod=value;}}
		/// <summary>
		/// Measured in milliseconds from Live. With the default of -1, Update raises OnSpriteDead
		/// on any call once a handler is attached.
		/// </summary>
		int FLifePeriod=-1;
		float FSmallScale=0.8f;
		float FScale=1.0f;
		bool FIsInWorld=true;
		string FName="";
		public TSpriteEx(World World, ScreenManager ScreenMgr, string PhysicTextureName, string DisplayTextureName, BodyType BodyType, float Density)
		{
			FScreenMgr=ScreenMgr;
			InitByTextureName(World,PhysicTextureName,DisplayTextureName,BodyType,Density);
		}
		public TSpriteEx(ScreenManager ScrnMgr,Body ABody)
		{
			FScreenMgr=ScrnMgr ;
			FBody=ABody;
			FBody.ContainerSprite=this;
		}
		public TSpriteEx(ScreenManager ScrnMgr,Body ABody,Texture2D ATexture):base(ATexture)
		{
			FScreenMgr=ScrnMgr ;
			FBody=ABody;
			FBody.ContainerSprite=this;
		}

		public void Live()
		{
			FLifeStart=DateTime.Now;
		}
		private void InitByTextureName(World World, string PhysicTextureName, string DisplayTextureName, BodyType BodyType, float Density)
		{
			FName=PhysicTextureName;
			Texture2D displayTexture= FScreenMgr.Content.Load<Texture2D>(DisplayTextureName);
			Texture2D physicTexture=FScreenMgr.Content.Load<Texture2D>(PhysicTextureName);
			uint[] data=new uint[physicTexture.Width*physicTexture.Height];
			physicTexture.GetData(data);
			Vertices outline=PolygonTools.CreatePolygon(data,physicTexture.Width,false);
			// Shifts the outline so its centroid sits at the origin, and uses the centroid's pixel
			// position as the draw origin so the texture turns about the body's centre. For
			// example, a centroid at (30, 20) moves the outline by (-30, -20) and sets Origin to
			// (30, 20).
			Vector2 centroid=-outline.GetCentroid();
			outline.Translate(ref centroid);
			Vector2 origin=-centroid;
			// Create the main body.
			// Simplify and create a group of convex polygons from the texture.
			
			Vertices simple=SimplifyTools.ReduceByDistance(outline,4.0f);
			// Farseer polygon shapes must be convex, so the outline is split into convex pieces
			// after the distance reduction of 4 pixels has dropped close points.
			List<Vertices> verticeList =FarseerPhysics.Common.Decomposition.BayazitDecomposer.ConvexPartition(simple);
			float sc=1f;
			// Converts pixel coordinates to simulation units. Because sc is 1, the body matches
			// the texture size.
			Vector2 vertScale = new Vector2(ConvertUnits.ToSimUnits(1)) * sc;
			foreach (Vertices vertices in verticeList)
			{
				vertices.Scale(ref vertScale);
			}
			// Create the main body from the group of polygons.
			FBody=BodyFactory.CreateCompoundPolygon(World,verticeList,Density);

			FBody.BodyType=BodyType;
			FBody.ContainerSprite=this;
			this.Origin=origin;
			this.Texture=displayTexture;
			FScale=sc;
		}
		public Body Body
		{
			get{return FBody;}
			set{FBody=value;}
		}
		public Vector2 Size
		{
			get
			{
				// In the world the size uses Scale; otherwise it uses SmallScale alone. With the
				// defaults, a 100-pixel-wide texture then measures the simulation length of 80
				// pixels.
				if(FIsInWorld)
				{
					return ConvertUnits.ToSimUnits(new Vector2(Texture.Width,Texture.Height))*FScale;
				}
				else
				{
					return ConvertUnits.ToSimUnits(new Vector2(Texture.Width,Texture.Height))*FSmallScale;
				}
			}
		
		}
		public virtual void HandleInput(InputHelper input)
		{
			

		}
		public virtual void Update(GameTime gametime)
		{
			// The event is raised again on every call while the time stays exceeded. TTankSprite's
			// handler removes the ball from its list, so the ball is not updated again.
			if((DateTime.Now-FLifeStart).TotalMilliseconds>this.FLifePeriod && OnSpriteDead!=null)//这个对象的寿命到了
			{
				OnSpriteDead(this);
			}
		}
		public virtual void Draw()
		{
			// A null Tag or "Play1" draws the texture untinted, and any other tag gets a green
			// tint. Outside the world the scale is Scale times SmallScale.
			FScreenMgr.SpriteBatch.Draw(Texture, ConvertUnits.ToDisplayUnits(FBody.Position), null, Tag==null || Tag.ToString()=="Play1"?Color.White:(Color.FromNonPremultiplied(100,255,180,255)) ,FBody.Rotation,
												Origin, FIsInWorld?this.FScale:this.FScale*FSmallScale, SpriteEffects.None, 0f);
		}
	}
}
