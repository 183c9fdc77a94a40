/*
 * A cannon sprite that fires cannonballs on a randomised timer and keeps them in a list until they
 * expire. StartFire arms the timer, and Update then fires once more than FireInterval plus up to
 * 1.5 seconds has passed. Fire spawns a ball in the same world, pushes it along the barrel and
 * pushes the cannon back. Each ball lives 1500 ms, after which its death handler drops it from the
 * list and removes its body from the world.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using FarseerPhysics.SamplesFramework;
using TowerFightGame;


namespace TowerFightLibrary.TowerGameScreen
{
	public class TTankSprite:TSpriteEx
	{
		private TObjectDirection FTankType;
		float FFireAngle;
		float FMuzzleAngle;
		const string FLeftToRightTextureName="Objects/cannon";
		const string FRightToLeftTextureName="Objects/cannon2";
		List<TSpriteEx> FBullets=new List<TSpriteEx>();
		int FFireInterval=2000;
		int FCannonPower=135;
		SoundEffectEx FCannonSound;
		public int FireInterval
		{
			get{return FFireInterval;}
			set{FFireInterval=value;}
		}
		public void ReleaseSound()
		{
			FCannonSound.Release();
		}
		public TObjectDirection Type
		{
			get{return FTankType;}
			// The direction picks both values in radians: the firing angle, which is subtracted
			// from the rotation, and the muzzle angle, which places the new ball.
			set{FTankType=value;
				if(FTankType==TObjectDirection.LeftToRight)
				{
					FFireAngle=0.51f;
					FMuzzleAngle=-0.8f;
				}
				else
				{
					FFireAngle=2.6f;
					FMuzzleAngle=-2.3400002f;
				}
			}
		}
		World FWorld;
		public TTankSprite(World World,ScreenManager ScreenMgr,TObjectDirection TankType,float Density):base(World,ScreenMgr,TankType==TObjectDirection.LeftToRight?FLeftToRightTextureName:FRightToLeftTextureName,TankType==TObjectDirection.LeftToRight?FLeftToRightTextureName:FRightToLeftTextureName,BodyType.Dynamic,Density)
		{
			Type=TankType;
			FWorld=World;
			FCannonSound=new SoundEffectEx("Sounds/fire.wav");
		}
		bool FCanFire= false;
		DateTime FLastFire;
		Random FRand=new Random(DateTime.Now.Millisecond);
		public void StartFire()
		{
			FCanFire=true;
			// Resetting the last-fire time delays the first shot by at least FireInterval.
			FLastFire=DateTime.Now;
		}
		public void StopFire()
		{
			FCanFire=false;
		}

		public void Fire()
		{
			FCannonSound.Play();
			TSpriteEx CannonBall=new TSpriteEx(FWorld,ScreenMgr,"Objects/cannonBall","Objects/cannonBall",BodyType.Dynamic,4f);
			float angle=Body.Rotation- FFireAngle;
			// The ball starts half the texture width from the cannon's centre, along the rotation
			// plus the muzzle angle.
			CannonBall.Body.Position=Body.Position + 
				ConvertUnits.ToSimUnits(new Vector2((float) (Texture.Width/2.0f*Math.Cos(Body.Rotation+FMuzzleAngle)), 
				(float) (Texture.Width/2.0f* Math.Sin(Body.Rotation+FMuzzleAngle))));
			CannonBall.Body.IsBullet=true;
			CannonBall.OnSpriteDead+=new TOnSpriteDead(FBullet_OnSpriteDead);
			CannonBall.LifePeriod=1500;
			CannonBall.Live();
			FBullets.Add(CannonBall);
			// Example: LeftToRight at rotation 0 gives an angle of -0.51, an impulse of about
			// (117.8, -65.9) on the ball and a recoil of about (-58.9, 32.9) on the cannon, which
			// is half as strong and opposite in direction.
			Vector2 fv=new Vector2(FCannonPower*(float) Math.Cos(angle),FCannonPower* (float) Math.Sin(angle));
			CannonBall.Body.ApplyLinearImpulse(fv);
			Vector2 fv2=new Vector2(-FCannonPower*0.5f*(float) Math.Cos(angle),-FCannonPower*0.5f* (float) Math.Sin(angle));
			Body.ApplyLinearImpulse(fv2);
		}

		private void FBullet_OnSpriteDead(object sender)
		{
			TSpriteEx bullet=sender as TSpriteEx;
			FBullets.Remove(bullet);
			FWorld.RemoveBody(bullet.Body);
		}

		public override void Update(GameTime gametime)
		{
			base.Update(gametime);
			// Index loop from the end, since a ball's death removes it from FBullets during Update.
			for(int i=FBullets.Count-1;i>=0;i--)
			{
				FBullets[i].Update(gametime);
			}
			// The random extra of 0 to 1499 ms is drawn again on each Update, so shots always come
			// at least FireInterval apart.
			if(FCanFire&& ((DateTime.Now-FLastFire).TotalMilliseconds>FFireInterval+ FRand.Next(1500)))
			{
				FLastFire=DateTime.Now;
				this.Fire();
			}
		}
		public override void Draw()
		{
			base.Draw();
			for(int i=0;i<FBullets.Count;i++)
			{
				FBullets[i].Draw();
			}
		}
	}
}
