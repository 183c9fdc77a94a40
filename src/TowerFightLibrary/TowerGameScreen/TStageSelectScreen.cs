/*
 * Shows a grid of twenty campaign stages, lets the player tap an unlocked one, and plays it as a
 * chain of fight rounds until one side reaches the wins its rule needs. InitStages builds the
 * stage list from fixed data and derives each stage's rule. LoadContent attaches a thumbnail
 * texture to each stage's Tag, Draw lays those out and stores their positions, and HandleInput
 * hit-tests touches against the stored positions. Every start goes through BeginNewStage, which
 * zeroes the static victory counters shared on TTowerFightScreen, and then into RunCompaign. Each
 * fight's exit comes back to tfs_OnExitScreen, which either starts the next round or calls
 * ShowStageResult, whose dialog buttons lead back to BeginNewStage.
 */
namespace TowerFightLibrary.TowerGameScreen {
    #region using

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input.Touch;
    using FarseerPhysics.SamplesFramework;


    using TowerFightGame.GameLib.ScreenSystem;
    using TowerFightLibrary.GameScreen;
    using TowerFightGame;
#endregion

    // 游戏关卡菜单页面
    public class TStageSelectScreen : PhysicsGameScreen {
        #region {Textures}

        // 五角星纹理
        private Texture2D FStar;

        // 规则锁纹理
        private Texture2D FLocker;

        // 菜单项背景纹理
        private Texture2D FMenuItem;

        // 通关纹理
        private Texture2D FLevelPassed;

        // 失败纹理
        private Texture2D FLevelFailed;

        // 背景底部后退按钮纹理
        private TDalvizaTexture2D FBackButton;

        // 当前挑战的阶段
        private TTowerGameStage FCurrentStage;
        #endregion
        #region {Sounds}

        // 通关音效
        private SoundEffectEx FPassSound;

        // 失败音效
        private SoundEffectEx FFailedSound;

        // 点击关卡菜单项音效
        private SoundEffectEx FClickSound;

        // 返回按钮点击音效
        private SoundEffectEx FBackBtnClickSound;

        // 通知音效，踩放炸弹等
        private SoundEffectEx FNotifySound;
        #endregion

        // 水平边距
        private const int FBorderX = 40;

        // 垂直边距
        private const int FBorderY = 75;

        // 水平边距
        private const int FMarginX = 27;

        // 垂直边距
        private const int FMarginY = 40;

        // 游戏阶段
        private List<TTowerGameStage> FGameStages = new List<TTowerGameStage>();

        /// <summary>
        /// Builds the stage list and then clears Locked on the first entry. InitStages has already
        /// called Read on every stage, so stage 1 is playable whatever Read leaves in its Locked
        /// flag, while later stages keep the state Read gave them until ShowStageResult unlocks
        /// them.
        /// </summary>
        public TStageSelectScreen() {
            // 初始化地图库
            InitStages();

            // 解锁第一关
            FGameStages[0].Locked = false;
        }

        // 游戏阶段初始化
        private void InitStages() {
            // 清空容器
            FGameStages.Clear();
            // Each Name is the list count plus one at the moment the stage is added, so the
            // entries are named "1" through "20" in list order. RunCompaign converts that Name
            // back to a number, and LoadContent's stage file numbers follow the same order, so
            // inserting a stage renumbers every stage after it.
            FGameStages.Add(new TTowerGameStage {
                    Name = (FGameStages.Count + 1).ToString(),
                    Data = new TPlayerData {
                        Player1Data = new int[] { 0, 1, 2, 2, 3, 4, 4, 5, 6, 6, 8, 11, 11, 11, 0, 1, 2, 8, 7, 6, 1, 3 },
                        Player2Data = new int[] { 0, 1, 2, 3, 4 }
                    }
                });
            FGameStages.Add(new TTowerGameStage {
                    Name = (FGameStages.Count + 1).ToString(),
                    Data = new TPlayerData {
                        Player1Data = new int[] { 0, 0, 1, 1, 1, 3, 3, 4, 4, 8, 8, 5, 11, 11, 11, 11 },
                        Player2Data = new int[] { 5, 7, 9, 11, 12 }
                    }
                });
            FGameStages.Add(new TTowerGameStage {
                    Name = (FGameStages.Count + 1).ToString(),
                    Data = new TPlayerData {
                        Player1Data = new int[] { 0, 1, 1, 2, 2, 3, 4, 4, 5, 5, 9, 7, 8, 9, 11, 11, 0, 11 },
                        Player2Data = new int[] { 2, 4, 6, 8, 10 }
                    }
                });
            FGameStages.Add(new TTowerGameStage {
                    Name = (FGameStages.Count + 1).ToString(),
                    Data = new TPlayerData {
                        Player1Data = new int[] { 1, 1, 1, 2, 2, 4, 4, 11, 11, 10, 7, 8, 9, 7, 7, 11, 11 },
                        Player2Data = new int[] { 11, 12, 13, 14, 15, 9, 13 }
                    }
                });
            FGameStages.Add(new TTowerGameStage {
                    Name = (FGameStages.Count + 1).ToString(),
                    Data = new TPlayerData {
                        Player1Data = new int[] { 3, 4, 5, 6, 7, 8, 9, 10, 9, 9, 9, 11, 11, 3, 4, 11, 11 },
                        Player2Data = new int[] { 13, 15, 16, 17, 18, 19, 20 }
                    }
                });
            FGameStages.Add(new TTowerGameStage {
                    Name = (FGameStages.Count + 1).ToString(),
                    Data = new TPlayerData {
                        Player1Data = new int[] { 4, 4, 4, 5, 5, 5, 1, 8, 10, 11, 1, 1, 2, 2, 11, 11, 10, 11 },
                        Player2Data = new int[] { 20, 19, 21, 22, 23 }
                    }
                });
            FGameStages.Add(new TTowerGameStage {
                    Name = (FGameStages.Count + 1).ToString(),
                    Data = new TPlayerData {
                        Player1Data = new int[] { 0, 0, 1, 2, 4, 8, 8, 9, 9, 7, 8, 9, 10, 11, 6, 6, 6, 11, 11 },
                        Player2Data = new int[] { 24, 25, 26, 27, 28, 29, 30 }
                    }
                });
            FGameStages.Add(new TTowerGameStage {
                    Name = (FGameStages.Count + 1).ToString(),
                    Data = new TPlayerData {
                        Player1Data = new int[] { 0, 0, 1, 5, 6, 5, 5, 6, 7, 10, 10, 10, 4, 4, 11, 11, 11, 11, 11, 11 },
                        Player2Data = new int[] { 32, 31, 30, 29, 33, 34, 35, 36, 37 }
                    }
                });
            FGameStages.Add(new TTowerGameStage {
                    Name = (FGameStages.Count + 1).ToString(),
                    Data = new TPlayerData {
                        Player1Data = new int[] { 3, 3, 3, 4, 1, 1, 5, 5, 5, 1, 7, 7, 7, 4, 4, 4, 9, 9, 10, 10, 11, 11, 11, 11, 11 },
                        Player2Data = new int[] { 37, 36, 2, 38, 39, 40, 41, 42, 43 }
                    }
                });
            FGameStages.Add(new TTowerGameStage {
                    Name = (FGameStages.Count + 1).ToString(),
                    Data = new TPlayerData {
                        Player1Data = new int[] { 0, 0, 0, 0, 1, 2, 5, 7, 10, 8, 9, 8, 8, 9, 9, 11, 11, 11, 11, 1, 2, 2, 1, 1, 11 },
                        Player2Data = new int[] { 44, 45, 46, 47, 48, 49, 50, 33, 34 }
                    }
                });
            FGameStages.Add(new TTowerGameStage {
                    Name = (FGameStages.Count + 1).ToString(),
                    Data = new TPlayerData {
                        Player1Data = new int[] { 0, 1, 1, 10, 10, 4, 4, 4, 9, 9, 9, 8, 8, 11, 11, 11 },
                        Player2Data = new int[] { 51, 52, 53, 54, 55, 4, 5 }
                    }
                });

            FGameStages.Add(new TTowerGameStage {
                    Name = (FGameStages.Count + 1).ToString(),
                    Data = new TPlayerData {
                        Player1Data = new int[] { 0, 2, 2, 3, 4, 4, 4, 1, 9, 9, 10, 10, 11, 11, 11 },
                        Player2Data = new int[] { 56, 57, 58, 59, 60, 61, 62 }
                    }
                });
            FGameStages.Add(new TTowerGameStage {
                    Name = (FGameStages.Count + 1).ToString(),
                    Data = new TPlayerData {
                        Player1Data = new int[] { 0, 0, 1, 1, 1, 3, 3, 3, 8, 8, 4, 4, 11, 11, 11, 11, 11 },
                        Player2Data = new int[] { 61, 62, 63, 64, 65, 66, 67 }
                    }
                });
            FGameStages.Add(new TTowerGameStage {
                    Name = (FGameStages.Count + 1).ToString(),
                    Data = new TPlayerData {
                        Player1Data = new int[] { 0, 0, 0, 10, 10, 9, 9, 9, 8, 2, 2, 2, 11, 11, 11, 6, 6, 11, 11 },
                        Player2Data = new int[] { 30, 40, 50, 10, 21, 41, 12, 22, 32 }
                    }
                });
            FGameStages.Add(new TTowerGameStage {
                    Name = (FGameStages.Count + 1).ToString(),
                    Data = new TPlayerData {
                        Player1Data = new int[] { 0, 0, 0, 2, 3, 3, 4, 5, 5, 5, 7, 1, 1, 1, 11, 11, 11, 11, 11 },
                        Player2Data = new int[] { 68, 69, 70, 13, 23, 33, 43, 53, 63 }
                    }
                });
            FGameStages.Add(new TTowerGameStage {
                    Name = (FGameStages.Count + 1).ToString(),
                    Data = new TPlayerData {
                        Player1Data = new int[] { 4, 4, 5, 5, 6, 6, 1, 1, 1, 1, 1, 1, 1, 4, 4, 4, 2, 2, 2, 8, 8, 11, 11, 11, 11 },
                        Player2Data = new int[] { 71, 72, 73, 74, 75, 76, 14, 24, 34 }
                    }
                });
            FGameStages.Add(new TTowerGameStage {
                    Name = (FGameStages.Count + 1).ToString(),
                    Data = new TPlayerData {
                        Player1Data = new int[] { 0, 0, 1, 1, 1, 8, 8, 7, 7, 8, 8, 9, 9, 11, 11, 11, 11, 1, 1, 11 },
                        Player2Data = new int[] { 77, 78, 79, 80, 81, 82, 15, 25, 35 }
                    }
                });
            FGameStages.Add(new TTowerGameStage {
                    Name = (FGameStages.Count + 1).ToString(),
                    Data = new TPlayerData {
                        Player1Data = new int[] { 0, 9, 9, 9, 5, 5, 6, 7, 7, 8, 9, 10, 11, 11, 11, 11, 1, 1 },
                        Player2Data = new int[] { 45, 55, 65, 75, 16, 26, 36, 46, 56 }
                    }
                });
            FGameStages.Add(new TTowerGameStage {
                    Name = (FGameStages.Count + 1).ToString(),
                    Data = new TPlayerData {
                        Player1Data = new int[] { 0, 0, 0, 0, 1, 1, 1, 1, 2, 3, 5, 9, 9, 9, 11, 11, 11, 11 },
                        Player2Data = new int[] { 17, 27, 37, 47, 57, 67, 77, 18, 28 }
                    }
                });
            FGameStages.Add(new TTowerGameStage {
                    Name = (FGameStages.Count + 1).ToString(),
                    Data = new TPlayerData {
                        Player1Data = new int[] { 0, 0, 1, 1, 1, 2, 3, 4, 4, 5, 10, 10, 10, 8, 8, 8, 11, 11, 11, 11 },
                        Player2Data = new int[] { 19, 29, 39, 49, 59, 69, 79, 50, 60 }
                    }
                });

            // Final pass over every stage: it loads persisted state with Read, resets the round
            // counter, and sets the rule's numeric value to Player2Data length minus 2. The first
            // stage has five entries, giving 3, the fourth has seven, giving 5, and the eighth has
            // nine, giving 7, so changing an array's length changes that stage's rule.
            foreach (TTowerGameStage item in FGameStages) {
                item.Read();
                item.CurrentStage = 0;
                int Current = Convert.ToInt32(item.Name);
                    item.Data.GameRule = (TGameRule)(item.Data.Player2Data.Length - 2);
            }
        }

        /// <summary>
        /// Loads one thumbnail per stage in list order, Stages/stage1 for the first entry and so
        /// on, and stores it in the stage's Tag. Draw and HandleInput both cast Tag back to
        /// TDalvizaTexture2D and use its Texture, so every stage needs a matching asset.
        /// </summary>
        public override void LoadContent() {
            base.LoadContent();

            for (int i = 0; i < FGameStages.Count; i++) {
                string filename = string.Format("Stages/stage{0}", i + 1);
                TDalvizaTexture2D texture = new TDalvizaTexture2D(filename);
                texture.Texture = ScreenManager.Content.Load<Texture2D>(filename);
                FGameStages[i].Tag = texture;
            }

            FStar = ScreenManager.Content.Load<Texture2D>("Images/star1");
            FLocker = ScreenManager.Content.Load<Texture2D>("Images/lock");
            FMenuItem = ScreenManager.Content.Load<Texture2D>("Stages/MenuItemback");
            FBackButton = new TDalvizaTexture2D("backbtn");
            FBackButton.Texture = ScreenManager.Content.Load<Texture2D>("Images/backbtn");
            // The back button sits FMarginX from the left and one and a half of its own heights
            // above the viewport bottom. For example, a 60-pixel-tall button on an 800-pixel
            // viewport lands at y 710.
            FBackButton.Position = new Vector2(FMarginX, ScreenManager.GraphicsDevice.Viewport.Height - FBackButton.Texture.Height*3/2);
            FBackButton.Scaled = 1f;

            // Result banners come in two language variants chosen once here. ShowStageResult
            // repeats the same IsChinese test for its button textures.
            if (TUserPhoneState.IsChinese) {
                FLevelFailed = ScreenManager.Content.Load<Texture2D>("Images/levelfailed");
                FLevelPassed = ScreenManager.Content.Load<Texture2D>("Images/levelpassed");
            }
            else {
                FLevelFailed = ScreenManager.Content.Load<Texture2D>("Images/levelfailed2");
                FLevelPassed = ScreenManager.Content.Load<Texture2D>("Images/levelpassed2");
            }

            // The back button and the stage items each get their own SoundEffectEx instance,
            // although both load the same file.
            FBackBtnClickSound = new SoundEffectEx("Sounds/space.wav");
            FPassSound = new SoundEffectEx("Sounds/levelpass.wav");
            FFailedSound = new SoundEffectEx("Sounds/levelfailed.wav");
            FClickSound = new SoundEffectEx("Sounds/space.wav");
            FNotifySound = new SoundEffectEx("Sounds/buynotify.wav");
        }

        /// <summary>
        /// Releases the five sound effects created in LoadContent before the base unload runs.
        /// </summary>
        public override void UnloadContent() {
            FBackBtnClickSound.Release();
            FPassSound.Release();
            FFailedSound.Release();
            FClickSound.Release();
            FNotifySound.Release();

            base.UnloadContent();
        }

        /// <summary>
        /// Reads only the first touch, converts it to client coordinates, and hit-tests it first
        /// against the stage thumbnails and then against the back button. Thumbnail positions are
        /// the ones Draw last assigned, so this hit test depends on Draw having laid out the grid.
        /// </summary>
        public override void HandleInput(InputHelper input, GameTime gameTime) {
            base.HandleInput(input, gameTime);

            Vector2 pos = Vector2.Zero;
            TouchLocationState tls = new TouchLocationState();

            TouchCollection locs = TouchPanel.GetState();
            if (locs.Count > 0) {
                pos = AndroidScreenFix.ConvertToClient(ScreenManager, locs[0].Position);
                tls = locs[0].State;

                // While the touch is over an unlocked stage, its thumbnail is scaled to 1.1 so
                // Draw highlights it. A press plays the click sound and a release starts the
                // stage. Locked stages never react. The loop stops at the first hit, so thumbnails
                // after it keep whatever scale they already had.
                foreach (TTowerGameStage stage in FGameStages) {
                    TDalvizaTexture2D texture = stage.Tag as TDalvizaTexture2D;
                    // The hit box uses the unscaled texture size at the stored position, so the
                    // 1.1 highlight does not enlarge the touch area.
                    Rectangle rect = new Rectangle((int)texture.Position.X, (int)texture.Position.Y, texture.Texture.Width, texture.Texture.Height);
                    if (!stage.Locked && rect.Contains((int)pos.X, (int)pos.Y)) {
                        texture.Scaled = 1.1f;
                        if (tls == TouchLocationState.Pressed) {
                            FClickSound.Play();
                        }
                        else if (tls == TouchLocationState.Released) {
                            // 记录将要挑战的关卡
                            FCurrentStage = stage;

                            // FCurrentStage keeps the listed entry itself, which the result dialog
                            // later uses to find the next stage by index. The fight receives an
                            // object obtained through Clone, and round counting happens on that
                            // object.
                            BeginNewStage(FCurrentStage.Clone());
                            // Resets the scale after release, so the thumbnail is not left
                            // highlighted when the player returns to this screen.
                            texture.Scaled = 1f;
                        }

                        break;
                    }
                    else {
                        texture.Scaled = 1f;
                    }
                }

                // The back button is checked even after a stage was hit, because the break above
                // leaves only the stage loop. A press plays its sound and a release closes this
                // screen.
                Rectangle backrect = new Rectangle((int)FBackButton.Position.X, (int)FBackButton.Position.Y, FBackButton.Texture.Width, FBackButton.Texture.Height);
                if (backrect.Contains(pos)) {
                    FBackButton.Scaled = 1.1f;
                    if (tls == TouchLocationState.Pressed) {
                        FBackBtnClickSound.Play();
                    }
                    else if (tls == TouchLocationState.Released) {
                        ExitScreen();
                    }
                }
                else {
                    FBackButton.Scaled = 1f;
                }
            }
        }

        // 开始征服之旅
        private void RunCompaign(TTowerGameStage stage) {
            // 记录玩家关卡次数
            Win8TowerFight.GameLib.Purchase.RecordUserAction(TPlayMode.Campaign, stage.Name);
            // 赢者来袭免费体验进入阶段初始化幕屏
            if (Convert.ToInt32(stage.Name) >= 2 && TUserPhoneState.IsTrial) {
                // Stage numbers 2 and above on a trial phone first show TTrialUserScreen, and the
                // fight screen is created only when that screen exits. Stage 1, or any stage in
                // the full version, goes straight to the fight. Both paths hide the ad panel just
                // before adding the fight screen.
                TTrialUserScreen trialscreen = new TTrialUserScreen();
                ScreenManager.AddScreen(trialscreen);
                trialscreen.OnScreenExit += (object sender) => {
                    Activity1.FAdPanel.Visibility = global::Android.Views.ViewStates.Gone;
                    // 幕屏退出后进入战斗幕屏
                    TTowerFightScreen tfs = new TTowerFightScreen(TPlayMode.Campaign, stage);
                    // tfs_OnExitScreen runs at the end of every round and may call RunCompaign
                    // again, so one stage plays as a chain of freshly created fight screens.
                    tfs.OnExitScreen += tfs_OnExitScreen;
                    ScreenManager.AddScreen(tfs);
                };
            }
            else {
                // Direct path with the same steps as the trial callback: hide the ad panel, create
                // the campaign fight for this stage, and subscribe to its exit.
                Activity1.FAdPanel.Visibility = global::Android.Views.ViewStates.Gone;
                // 赢者来袭
                TTowerFightScreen tfs = new TTowerFightScreen(TPlayMode.Campaign, stage);
                tfs.OnExitScreen += tfs_OnExitScreen;
                ScreenManager.AddScreen(tfs);
            }
        }

        // 退出战斗退出征服之旅幕屏，出现征服之旅结果对话框
        private void tfs_OnExitScreen(object sender, TGameResult gameresult) {
            // 获胜局数，胜利条件
            int winsNeeded = 3;

            // 缓存controlAI部队配置
            TTowerGameStage StageData = (sender as TTowerFightScreen).Stage;
            // Advances the round counter on the fight's own stage object. The next RunCompaign
            // call passes this same object, so the next fight screen sees the following round.
            StageData.CurrentStage++;

            // 5选3，7选4，3选2
            switch (StageData.Data.GameRule) {
                // Maps the rule to the number of round wins that ends the stage. Any rule value
                // not listed keeps the default of 3.
                case TGameRule.FiveForThree:
                    winsNeeded = 3;
                    break;
                case TGameRule.SevenForFour:
                    winsNeeded = 4;
                    break;
                case TGameRule.ThreeForTwo:
                    winsNeeded = 2;
                    break;
            }

            // If neither side has reached the target but the stage has no Player1Data entries,
            // Player2's count is set to the target. The stage then ends as a loss instead of
            // starting another round.
            if (TTowerFightScreen.FPlayer1Victory < winsNeeded && TTowerFightScreen.FPlayer2Victory < winsNeeded && StageData.Data.Player1Data.Length == 0) {
                TTowerFightScreen.FPlayer2Victory = winsNeeded;
            }

            // 挑战成功还是失败的判断
            if (TTowerFightScreen.FPlayer1Victory >= winsNeeded) {
                ShowStageResult(StageData);
            }
            else if (TTowerFightScreen.FPlayer2Victory >= winsNeeded) {
                ShowStageResult(StageData);
            }
            else {
                RunCompaign(StageData);
            }
        }

        // 显示阶段征服结果
        private void ShowStageResult(TTowerGameStage stage) {
            // The background screen shows the victory or death art behind the dialog. It is stored
            // in the dialog's Tag so that resultmsgbox_OnScreenExit can close it together with the
            // dialog.
            BackgroundScreen background = new BackgroundScreen();
            ScreenManager.AddScreen(background);

            // Victory compares Player1's wins with the rule's numeric value halved by integer
            // division. A value of 3 gives 1, so two or more wins pass. A value of 7 gives 3, so
            // four wins are needed.
            bool victory = TTowerFightScreen.FPlayer1Victory > (int)stage.Data.GameRule / 2;

            // The first button is the return-to-menu texture in the chosen language. The second
            // becomes next level on a pass or retry on a failure. Both next-level names contain
            // "nextlevel" and the retry names do not, which is the text
            // resultmsgbox_OnMsgboxBtnClicked checks in Button2's name.
            string msgbox_textname = "Images/returnmenu";

            if (TUserPhoneState.IsChinese) {
                msgbox_textname = "Images/returnmenu";
            }
            else {
                msgbox_textname = "Images/returnmenu2";
            }

            string msgbox_textname2 = "Images/nextlevel";

            if (victory) {
                if (TUserPhoneState.IsChinese) {
                    msgbox_textname2 = "Images/nextlevel";                    
                }
                else {
                    msgbox_textname2 = "Images/nextlevel2";
                }
                FPassSound.Play();
                background.ShowDead = false;
                background.ShowVictory = true;
            }
            else {
                if (TUserPhoneState.IsChinese) {
                    msgbox_textname2 = "Images/playagain";
                }
                else {
                    msgbox_textname2 = "Images/tryagain";
                }
                FFailedSound.Play();
                background.ShowDead = true;
                background.ShowVictory = false;
            }

            MessageBoxScreen msgbox = new MessageBoxScreen("Images/compaignresultbox", msgbox_textname, msgbox_textname2);
            // Button, banner and star positions are fixed pixel coordinates inside the result box
            // and are not scaled to the viewport.
            msgbox.Button1.Position = new Vector2(75, 202);
            msgbox.Button2.Position = new Vector2(290, 202);
            msgbox.Tag = background;
            msgbox.AdditionalTexture = new List<TDalvizaTexture2D>();

            TDalvizaTexture2D levelresult = null;
            if (victory) {
                levelresult = new TDalvizaTexture2D("Images/LevelPassed");
                levelresult.Texture = FLevelPassed;

                // 保存关卡星级数据
                TTowerGameStage ss = FGameStages.Where(thestage => thestage.Name == stage.Name).First();
                // Stars are Player1's share of all rounds, scaled to five and truncated. For
                // example, 3 wins and 1 loss give 15 / 4 = 3 stars, and 3 wins with no losses give
                // 5.
                ss.Stars = (byte)(TTowerFightScreen.FPlayer1Victory * 5 / (TTowerFightScreen.FPlayer1Victory + TTowerFightScreen.FPlayer2Victory));
                // 标记通过该关卡
                ss.Passed = true;
                ss.Save();
                for (int i = 0; i < ss.Stars; i++) {
                    TDalvizaTexture2D star = new TDalvizaTexture2D("victstar" + i + 1);
                    star.Texture = FStar;
                    // To centre the star row in a 520-pixel width, the code subtracts stars ×
                    // (twice the star width + 5) from 520 and halves the result; each star then
                    // steps twice the width. With 40-pixel stars and 3 stars, the first lands at x
                    // (520 − 255) / 2 + 5 = 137.
                    star.Position = new Vector2((520 - (FStar.Width * 2 + 5) * ss.Stars) / 2 + FStar.Width * 2 * i + 5, 130);
                    star.Scaled = 2;
                    msgbox.AdditionalTexture.Add(star);
                }

                // A pass unlocks the following stage, if there is one, with zero stars and saves
                // it. A next stage that is already unlocked is left untouched, and passing the
                // last stage unlocks nothing.
                int currentstage = FGameStages.IndexOf(ss);
                if (currentstage + 1 < FGameStages.Count) {
                    if (FGameStages[currentstage + 1].Locked == true) {
                        FGameStages[currentstage + 1].Locked = false;
                        FGameStages[currentstage + 1].Stars = 0;
                        FGameStages[currentstage + 1].Save();
                    }
                }
            }
            else {
                levelresult = new TDalvizaTexture2D("Images/LevelFailed");
                levelresult.Texture = FLevelFailed;
            }

            levelresult.Position = new Vector2(155, 47);
            msgbox.AdditionalTexture.Add(levelresult);

            // Closing the dialog also closes its background screen, and button clicks are routed
            // to resultmsgbox_OnMsgboxBtnClicked.
            msgbox.OnScreenExit += resultmsgbox_OnScreenExit;
            msgbox.OnMsgboxBtnClicked += resultmsgbox_OnMsgboxBtnClicked;
            ScreenManager.AddScreen(msgbox);
        }

        // 征服之旅结果提示后点击按钮处理
        private void resultmsgbox_OnMsgboxBtnClicked(object sender, int btnindex) {
            // Button indexes -1 and 0 only dismiss the dialog. Any other index is handled as the
            // second button, whose meaning is read from its name.
            if (btnindex == -1 || btnindex == 0)
                return; // 对话框取消

            if ((sender as MessageBoxScreen).Button2.Name.Contains("nextlevel")) {// 点击下一关按钮
                // The next stage is found from FCurrentStage, the listed entry recorded on the
                // last tap or advance, so it follows list order. After the last stage, this select
                // screen closes instead.
                int selectstage = FGameStages.IndexOf(FCurrentStage);
                if (selectstage + 1 < FGameStages.Count) {// 判断是不是最后一关
                    FCurrentStage = FGameStages[selectstage + 1];

                    BeginNewStage(FCurrentStage.Clone());
                }
                else {
                    ExitScreen();
                }
            }
            else {// 点击退下增加按钮
                // Retry replays the recorded stage from a fresh Clone, so the finished attempt's
                // round counter does not carry over.
                TTowerGameStage stage = FCurrentStage.Clone();

                // 重新挑战当前关卡
                BeginNewStage(stage);
            }
        }

        // 根据当前玩家游戏模式跳转到不同页面
        private void BeginNewStage(TTowerGameStage stage) {
            // Victory counts are statics on TTowerFightScreen shared by every round of a stage, so
            // they must be zeroed before the first round. A tap, next level and retry all start a
            // stage through here.
            TTowerFightScreen.FPlayer1Victory = 0;
            TTowerFightScreen.FPlayer2Victory = 0;

            // 不管是征服之旅中断还是结束都从当前阶段开始
            stage.CurrentStage = 0;

            RunCompaign(stage);
        }

        private void Buymsgbox_OnScreenExit(object sender) {
        }

        private void msgbox_OnMsgboxBtnClicked(object sender, int btnindex) {
        }

        // 征服之旅结果显示完毕退出征服之旅幕屏
        private void resultmsgbox_OnScreenExit(object sender) {
            ((sender as MessageBoxScreen).Tag as BackgroundScreen).ExitScreen();
        }

        // 显示征服之旅结果提示信息
        private void resultmsgbox_OnShowContent(object sender) {
        }

        /// <summary>
        /// Lays the thumbnails out left to right from (FBorderX, FBorderY), with an FMarginX gap
        /// after each one. The positions written here are the ones HandleInput hit-tests, and the
        /// grid is recomputed every frame.
        /// </summary>
        public override void Draw(GameTime gameTime) {
            base.Draw(gameTime);

            ScreenManager.SpriteBatch.Begin();

            int x = FBorderX, y = FBorderY;

            for (int i = 0; i < FGameStages.Count; i++) {
                TDalvizaTexture2D object_texture = FGameStages[i].Tag as TDalvizaTexture2D;

                // Wraps to a new row when the next thumbnail plus an FBorderX right border would
                // pass the viewport width, then moves down by the thumbnail height plus FBorderX.
                // With 100-wide thumbnails on a 480 viewport, items sit at x 40, 167 and 294, and
                // the fourth wraps because 421 + 100 + 40 > 480.
                if (x + object_texture.Texture.Width + FBorderX > ScreenManager.GraphicsDevice.Viewport.Width) {
                    x = FBorderX;
                    y += object_texture.Texture.Height + FBorderX;
                }
                object_texture.Position = new Vector2(x, y);
                // A scaled item is drawn shifted up and left by half its extra size, so it grows
                // around its centre: a 100-pixel item at 1.1 moves 5 pixels. Any scale other than
                // 1 also gets the green highlight tint. The menu-item background uses the
                // thumbnail's size for this offset.
                ScreenManager.SpriteBatch.Draw(FMenuItem, object_texture.Position - (object_texture.Scaled - 1) * new Vector2(object_texture.Texture.Width, object_texture.Texture.Height) * 0.5f, null,
                    object_texture.Scaled == 1f ? Color.White : Color.FromNonPremultiplied(100, 255, 180, 255), 0, new Vector2(0, 0), object_texture.Scaled, SpriteEffects.None, 0);

                // Unlocked stages draw their thumbnail plus a star row. Locked ones draw only the
                // lock icon, centred on the thumbnail's area over the background.
                if (!FGameStages[i].Locked) {
                    ScreenManager.SpriteBatch.Draw(object_texture.Texture, object_texture.Position - (object_texture.Scaled - 1) * new Vector2(object_texture.Texture.Width, object_texture.Texture.Height) * 0.5f, null,
                        object_texture.Scaled == 1f ? Color.White : Color.FromNonPremultiplied(100, 255, 180, 255), 0, new Vector2(0, 0), object_texture.Scaled, SpriteEffects.None, 0);

                    // The star row is centred horizontally and sits 5 pixels above the thumbnail's
                    // bottom edge. With a 100-wide thumbnail, three 20-pixel stars start 20 pixels
                    // in.
                    int startx = x + (object_texture.Texture.Width - FGameStages[i].Stars * FStar.Width) / 2;
                    for (int t = 0; t < FGameStages[i].Stars; t++) {
                        ScreenManager.SpriteBatch.Draw(FStar, new Vector2(startx + FStar.Width * t, y + object_texture.Texture.Height - FStar.Height - 5), Color.White);
                    }
                }
                else {
                    ScreenManager.SpriteBatch.Draw(FLocker, new Vector2(x + (object_texture.Texture.Width - FLocker.Width) / 2, y + (object_texture.Texture.Height - FLocker.Height) / 2), Color.White);
                }

                // Advances by the unscaled width, so a highlighted item does not shift the rest of
                // the row.
                x += object_texture.Texture.Width + FMarginX;
            }

            // The back button keeps the fixed position set in LoadContent and uses the same tint
            // rule as the stage items.
            ScreenManager.SpriteBatch.Draw(FBackButton.Texture, FBackButton.Position, null,
                FBackButton.Scaled == 1f ? Color.White : Color.FromNonPremultiplied(100, 255, 180, 255), 0, new Vector2(0, 0), FBackButton.Scaled, SpriteEffects.None, 0);            

            ScreenManager.SpriteBatch.End();
        }
    }

    // 编辑模式保存的战斗双方数据
    public class TPlayerData {
        /// <summary>
        /// An empty Player1Data ends a stage as a loss once the current round ends, as handled in
        /// tfs_OnExitScreen.
        /// </summary>
        public int[] Player1Data { get; set; } // 玩家1数据
        public int[] Player2Data { get; set; } // 玩家2数据    

        /// <summary>
        /// Set in InitStages to Player2Data length minus 2. The stage screen reads it to choose how
        /// many round wins end a stage and whether Player1 passed.
        /// </summary>
        public TGameRule GameRule { get; set; }
    }
}
