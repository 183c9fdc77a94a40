/*
 * Runs a multi-round match between two players as a chain of screens driven by callbacks.
 * LoadContent resets the shared victory counts, starts the first fight through RunTowerGame and
 * then exits this screen, while the handlers it attached keep calling back into this instance.
 * Each fight's exit reaches fs_OnExitScreen, which either starts the next fight or, once a player
 * has enough wins for TTowerGameOptions.GameRule, shows a result box whose buttons restart the
 * match on a fresh screen or leave. TGameCounter.Count, which is static, counts fights started and
 * gates trial play.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using FarseerPhysics.SamplesFramework;
using TowerFightGame;
namespace TowerFightLibrary.TowerGameScreen
{
public class TGameControlScreen : PhysicsGameScreen
	{
		TPlayMode FPlayMode;
		/// <summary>
		/// Set while the final result box is shown and cleared by that box's exit handler.
		/// </summary>
		bool FIsShowResult;
		SoundEffectEx FNotifySound;
		SoundEffectEx FPlayerWinSound;
		public TGameControlScreen(TPlayMode mode)
		{
			FPlayMode=mode;
		}
		
		private void msgboxcb(IAsyncResult ir)
		{
		}

		public override void UnloadContent()
		{
			// Both sounds are created in LoadContent, so this assumes LoadContent ran first.
			FNotifySound.Release();
			FPlayerWinSound.Release();
			base.UnloadContent();
		}
		public override void LoadContent()
		{
			base.LoadContent();
			// Victory counts are static on TTowerFightScreen, so zeroing them here makes each new
			// control screen start a fresh match.
			TTowerFightScreen.FPlayer1Victory=0;
			TTowerFightScreen.FPlayer2Victory=0;
			FNotifySound=new SoundEffectEx("Sounds/buynotify.wav");
			FPlayerWinSound=new SoundEffectEx("Sounds/tada.wav");
			ShowGameScreen();
			// The screen leaves right after pushing the first fight, and later rounds run through
			// the handlers attached to the fight screen.
			ExitScreen();
		}

		private void ShowGameScreen()
		{
			RunTowerGame();
		}

		private void msgbox_OnScreenExit(object sender)
		{
			
		}

		private void msgbox_OnMsgboxBtnClicked(object sender,int btnindex)
		{
			if(btnindex!=0)
			{
				ExitScreen();
				if(TGameCounter.Count<4)
				{
					RunTowerGame();
				}
			}
		}
		private void RunTowerGame()
		{
			Win8TowerFight.GameLib.Purchase.RecordUserAction(FPlayMode, TGameCounter.Count.ToString());
			// Count is checked before it is incremented, so trial users see the ad screen before
			// the fifth fight and each later one. In that case the fight starts from the ad
			// screen's exit handler.
			if(TGameCounter.Count>3 &&TowerFightLibrary.GameScreen.TUserPhoneState.IsTrial)
			{
				TTrialUserScreen trialuser=new TTrialUserScreen();
				ScreenManager.AddScreen(trialuser);
				trialuser.OnScreenExit+=new TOnScreenExit((sender) => 
				{
					TowerFightGame.Activity1.FAdPanel.Visibility=Android.Views.ViewStates.Gone;
					TTowerFightScreen fs1=new TTowerFightScreen(FPlayMode,TTowerGameOptions.GameRule);
					fs1.OnExitScreen+=new TOnExitScreen(fs_OnExitScreen);
					ScreenManager.AddScreen(fs1);
					TGameCounter.Count++;
				});
			}
			else
			{
				TowerFightGame.Activity1.FAdPanel.Visibility=Android.Views.ViewStates.Gone;
				TTowerFightScreen fs1=new TTowerFightScreen(FPlayMode,TTowerGameOptions.GameRule);
				fs1.OnExitScreen+=new TOnExitScreen(fs_OnExitScreen);
				ScreenManager.AddScreen(fs1);
				TGameCounter.Count++;
			}
		}

		private void TrialUserScreen_OnScreenExit(object sender)
		{
			RunTowerGame();

		}

		private void fs_OnExitScreen(object sender,TGameResult gameresult)
		{
			GC.Collect();
			// Example: FiveForThree needs 3 wins, so a score of 3 to 1 ends the match. Any rule
			// not listed keeps the default of 2.
			int winsNeeded=2;
			switch(TTowerGameOptions.GameRule)
			{
				case TGameRule.ThreeForTwo:
					winsNeeded=2;
					break;
				case TGameRule.FiveForThree:
					winsNeeded=3;
					break;
				case TGameRule.SevenForFour:
					winsNeeded=4;
					break;
			}
			if(TTowerFightScreen.FPlayer1Victory>=winsNeeded|| TTowerFightScreen.FPlayer2Victory>=winsNeeded)
			{
				MessageBoxScreen rmsg=null;
				if(TowerFightLibrary.GameScreen.TUserPhoneState.IsChinese)
				{
					rmsg=new MessageBoxScreen("Images/finalresult","Images/playagain","Images/returnmenu");
				}
				else
				{
					rmsg=new MessageBoxScreen("Images/finalresult2","Images/playagain2","Images/returnmenu2");
				}
				FIsShowResult=true;
				rmsg.Button1.Position=new Vector2(75f,204f);
				rmsg.Button2.Position=new Vector2(295f,204f);
				rmsg.OnMsgboxBtnClicked+=new TOnMsgboxBtnClicked(ResultMsgBox_OnMsgboxBtnClicked);
				rmsg.OnScreenExit+=new TOnScreenExit(ResultMsgBox_OnScreenExit);
				rmsg.OnShowContent+=new TOnShowContent(ResultMsgBox_OnShowContent);
				ScreenManager.AddScreen(rmsg);
				// Centres the box in the viewport and then shifts it 30 pixels to the right.
				rmsg.Position=new Vector2((ScreenManager.GraphicsDevice.Viewport.Width-rmsg.Content.Texture.Width)/2+30,(ScreenManager.GraphicsDevice.Viewport.Height-rmsg.Content.Texture.Height)/2);
				FPlayerWinSound.Play();
				return;
			}
			ShowGameScreen();
		}
		private void ResultMsgBox_OnShowContent(object sender)//绘制比赛的最终结果
		{
			// Scores are placed relative to the box. With the box at (100, 50), player 1's count
			// lands at (221, 210) and player 2's at (479, 210).
			ScreenManager.SpriteBatch.DrawString(ScreenManager.Fonts.MenuSpriteFont,TTowerFightScreen.FPlayer1Victory.ToString(),new Vector2(121f,160f)+(sender as MessageBoxScreen).Position,Color.Red);
			ScreenManager.SpriteBatch.DrawString(ScreenManager.Fonts.MenuSpriteFont,TTowerFightScreen.FPlayer2Victory.ToString(),new Vector2(379f,160f)+(sender as MessageBoxScreen).Position,Color.Red);
		}
		private void ResultMsgBox_OnMsgboxBtnClicked(object sender,int btnindex)
		{
			// Button 0 plays again by adding a new TGameControlScreen, whose LoadContent zeroes
			// the victory counts.
			if(btnindex==0)
			{
				ExitScreen();
				GC.Collect();
				ScreenManager.AddScreen(new TGameControlScreen(FPlayMode));
			}
			else
			{
				ExitScreen();
			}
		}
		private void ResultMsgBox_OnScreenExit(object sender)
		{
			FIsShowResult=false;
		}
		public override void Draw(GameTime gameTime)
		{
			base.Draw(gameTime);
			
		}
	}
}
