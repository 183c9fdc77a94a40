/*
 * Builds a three-wheeled vehicle from Farseer bodies: a rectangular chassis and three circular
 * wheels, each attached by a LineJoint that has a motor and a spring. Only one wheel is driven:
 * the back wheel when heading LeftToRight and the front wheel otherwise. The constructor sets that
 * joint's speed, and Run and Stop switch its motor on and off. A collision with another body
 * tagged "Car" stops the motor, Move shifts the whole assembly sideways, and Draw paints the
 * chassis and wheels at their bodies' positions and rotations.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using FarseerPhysics.SamplesFramework;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Collision;

using FarseerPhysics.Collision.Shapes;



namespace TowerFightLibrary.TowerGameScreen
{
	public class TVehicle 
	{
		private Body FBackWheel;
		private Body FFrontWheel;
		private Body FMiddleWheel;
		private Body FCarBody;
		private World FWorld;
		Sprite FCarSprite;
		Sprite FWheelSprite;
		ScreenManager FScreenMgr;
		TObjectDirection FDirection;
		float FScale=1.0f;
		object FTag;
		/// <summary>
		/// Chassis width in simulation units; the outer wheels sit 4 units either side of its
		/// centre.
		/// </summary>
		float FCarWidth=11.6f;
		public object Tag{get{return FTag;}set{FTag=value;}}
		public float CarWidth{get{return FCarWidth;}}
		public Vector2 Position{get{return FCarBody.Position;}}//获取该物体在世界中的坐标
		public Body CarBody{get{return FCarBody;}}//获取该物体的刚体对象
		public bool Enabled{get{return FCarBody.Enabled;}set{FCarBody.Enabled=value;}}
		public TObjectDirection Direction{get{return FDirection;}set{FDirection=value;}}
		public void Run()
		{
			if(FDirection==TObjectDirection.LeftToRight)
			{
				// Each wheel gets one LineJoint in the constructor, so the head of JointList is
				// that wheel's joint.
				if(FBackWheel.JointList!=null)
					(FBackWheel.JointList.Joint as LineJoint).MotorEnabled=true;
			}
			else
			{
				if(FBackWheel.JointList!=null)
					(FFrontWheel.JointList.Joint as LineJoint).MotorEnabled=true;
			}
		}

		public void Stop()
		{
			// Any exception, such as a missing joint, is swallowed, so Stop can be called at any
			// time.
			try
			{
				if(FDirection==TObjectDirection.LeftToRight)
				{
					(FBackWheel.JointList.Joint as LineJoint).MotorEnabled=false;
				}
				else
				{
					(FFrontWheel.JointList.Joint as LineJoint).MotorEnabled=false;
				}
			}
			catch
			{
			}
		}
		public TVehicle(World World,ScreenManager ScreenMgr,TObjectDirection dir,Vector2 position,float speed)
		{
			FScreenMgr=ScreenMgr;
			FWorld=World;
			float springFrequency = 8.5f;
			float motorSpringFrequency = 5f;
			float wheelDampingRatio=0.85f;
			FDirection=dir;
			// Create the main body

            // main car body  
			//基础身体
			FCarBody = BodyFactory.CreateRectangle(World, FCarWidth, 1.3f, 500.0f);
			// The chassis is 11.6 by 1.3 units with density 500. Its UserData of "Car" is what the
			// collision handler matches.
			FCarBody.BodyType = BodyType.Dynamic;
			FCarBody.Position=position;
			FCarBody.Restitution=0.1f;
			FCarBody.UserData="Car";
			FCarBody.OnCollision+=new OnCollisionEventHandler(FCarBody_OnCollision);
			
			//轮子的一个
			FBackWheel = new Body(World);
			FBackWheel.CreateFixture(new CircleShape(1.2f,160f));
			FBackWheel.BodyType = BodyType.Dynamic;
			// Wheels of radius 1.2 sit 0.8 units below the chassis centre, at x offsets of -4, 0
			// and 4.
			FBackWheel.Position = new Vector2(-4f, 0.8f) + FCarBody.Position;
			FBackWheel.Restitution=0.01f;

			FMiddleWheel = new Body(World);
			FMiddleWheel.CreateFixture(new CircleShape(1.2f,160f));
			FMiddleWheel.BodyType = BodyType.Dynamic;
			FMiddleWheel.Position = new Vector2(0f, 0.8f) + FCarBody.Position;
			FMiddleWheel.Restitution=0.01f;

			FFrontWheel = new Body(World);
			FFrontWheel.CreateFixture(new CircleShape(1.2f,160f));
			FFrontWheel.BodyType = BodyType.Dynamic;
			FFrontWheel.Position = new Vector2(4f, 0.8f) + FCarBody.Position;
			FFrontWheel.Restitution=0.01f;
			//主动力
			Vector2 wheelAxis = new Vector2(0f, -1.2f);
			LineJoint MotorJoint = new LineJoint(FCarBody, FBackWheel,
				FBackWheel.Position, wheelAxis);
			MotorJoint.MotorEnabled = false;
			MotorJoint.MaxMotorTorque=2000f;
			// This default of plus or minus 2.5 is overwritten by speed below when the direction
			// is LeftToRight.
			MotorJoint.MotorSpeed=(FDirection==TObjectDirection.LeftToRight?2.5f:-2.5f);
			// The drive joint gets 5 Hz and the others 8.5 Hz, so it is softer.
			MotorJoint.Frequency = motorSpringFrequency;
			MotorJoint.DampingRatio = wheelDampingRatio;
			World.AddJoint(MotorJoint);

			//次动力
			LineJoint MiddleMotorJoint = new LineJoint(FCarBody, FMiddleWheel,
				FMiddleWheel.Position, wheelAxis);
			MiddleMotorJoint.MotorEnabled = false;
			// The middle wheel's motor is never enabled here, so that wheel rolls freely on its
			// spring.
			MiddleMotorJoint.MotorSpeed =0.0f;
			MiddleMotorJoint.MaxMotorTorque=2000f;

			MiddleMotorJoint.Frequency = springFrequency;
			MiddleMotorJoint.DampingRatio = wheelDampingRatio;
			World.AddJoint(MiddleMotorJoint);

			//辅动力
			LineJoint FrontMotorJoint = new LineJoint(FCarBody, FFrontWheel,
				FFrontWheel.Position, wheelAxis);
			FrontMotorJoint.MotorEnabled = false;

			FrontMotorJoint.Frequency = springFrequency;
			FrontMotorJoint.MaxMotorTorque=2000f;

			FrontMotorJoint.DampingRatio = wheelDampingRatio;
			World.AddJoint(FrontMotorJoint);
			// Speed goes to the same joint whose motor Run enables for this direction.
			if(dir==TObjectDirection.LeftToRight)
			{
				MotorJoint.MotorSpeed = speed;
			}
			else
			{
				FrontMotorJoint.MotorSpeed = speed;
			}

			//贴图属性设置
			FCarSprite=new Sprite( ScreenMgr.Content.Load<Texture2D>("Objects/base"));
			FWheelSprite=new Sprite( ScreenMgr.Content.Load<Texture2D>("Objects/wheel"));
		}

		bool FCarBody_OnCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
		{
			// The handler sits on this chassis, so finding "Car" on both fixtures means it touched
			// another vehicle's chassis. Returning true keeps the contact active.
			if(fixtureA.Body.UserData !=null && fixtureB.Body.UserData !=null 
				&& fixtureA.Body.UserData.ToString()=="Car" && fixtureB.Body.UserData.ToString()=="Car")
			{
				this.Stop();
			}
			return true;
		}

		public void Draw()
		{
			Color dc=Color.White;
			// A "Play2" tag gets the same green tint that TSpriteEx gives to tags other than
			// "Play1".
			if(FTag !=null && FTag.ToString()=="Play2")
			{
				dc=Color.FromNonPremultiplied(100,255,180,255);
			}
			FScreenMgr.SpriteBatch.Draw(FCarSprite.Texture, ConvertUnits.ToDisplayUnits(FCarBody.Position), null, dc, FCarBody.Rotation,
												FCarSprite.Origin, FScale, SpriteEffects.None, 0f);
			FScreenMgr.SpriteBatch.Draw(FWheelSprite.Texture, ConvertUnits.ToDisplayUnits(FBackWheel.Position), null, dc, FBackWheel.Rotation,
												FWheelSprite.Origin, FScale, SpriteEffects.None, 0f);

			FScreenMgr.SpriteBatch.Draw(FWheelSprite.Texture, ConvertUnits.ToDisplayUnits(FMiddleWheel.Position), null, dc, FMiddleWheel.Rotation,
												FWheelSprite.Origin, FScale, SpriteEffects.None, 0f);

			FScreenMgr.SpriteBatch.Draw(FWheelSprite.Texture, ConvertUnits.ToDisplayUnits(FFrontWheel.Position), null, dc, FFrontWheel.Rotation,
												FWheelSprite.Origin, FScale, SpriteEffects.None, 0f);
		}
		public void Move(float distance)
		{
			// All four bodies move by the same distance in simulation units, so the joints keep
			// their relative offsets.
			FCarBody.Position+=new Vector2(distance,0);
			FFrontWheel.Position+=new Vector2(distance,0);
			FMiddleWheel.Position+=new Vector2(distance,0);
			FBackWheel.Position+=new Vector2(distance,0);
		}
	}
	
}
