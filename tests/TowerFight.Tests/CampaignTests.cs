/*
 * Plays the stage campaign through TPhone's touches. Winning stage 1 in two rounds writes a level
 * file into the phone's Documents folder, and a later start on the same home reads that file to
 * open stage 2. Losing stage 1 offers a retry of the same stage. A stage tower must land at the
 * same positions under a culture whose decimal separator is a comma.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using FarseerPhysics.SamplesFramework;
using Microsoft.Xna.Framework;
using TowerFightLibrary;
using TowerFightLibrary.TowerGameScreen;
using Xunit;

namespace TowerFight.Tests
{
    /// <summary>
    /// Stage 1 is a best of three against two towers of the stage; the stage select shows stage 1 at
    /// (90, 125) and stage 2 at (217, 125).
    /// </summary>
    public class CampaignTests
    {
        [Fact]
        public void PassingStageOneSavesItsStarsAndUnlocksStageTwo()
        {
            // The home outlives the first phone, so the second phone below starts on the files the
            // first one saved.
            string home;
            using (TPhone phone = new TPhone().AtMenu())
            {
                home = phone.Home;
                phone.Tap(512, 147);
                phone.Tap(90, 125);
                TTowerFightScreen first = (TTowerFightScreen)phone.Top;
                // Moves player 1's first piece from the box into the field for this round; the
                // second round below needs the same drag.
                phone.Drag(20, 40, 300, 100);
                phone.Until(() => first.GameStatus == TGameStatus.Fighting, 30);
                Assert.Equal(new[] { 1, 2, 2, 3, 4, 4, 5, 6, 6, 8, 11, 11, 11, 0, 1, 2, 8, 7, 6, 1, 3 }, first.Stage.Data.Player1Data);
                // A second round is a different TTowerFightScreen on top, so the first screen is
                // replaced rather than reused.
                phone.Until(() => phone.Top is TTowerFightScreen && phone.Top != first, 40);
                phone.Drag(20, 40, 300, 100);
                phone.Until(() => phone.Top is MessageBoxScreen, 70);
                Assert.Equal("Images/nextlevel2", ((MessageBoxScreen)phone.Top).Button2.Name);
                // The saved bytes are compared whole, so an added, missing or reordered byte fails
                // the test.
                byte[] saved = File.ReadAllBytes(Path.Combine(home, "Documents", "towergame.level1"));
                Assert.Equal(new byte[] { 0, 1, 5, 0 }, saved);
            }
            using (TPhone phone = new TPhone(home).AtMenu())
            {
                phone.Tap(512, 147);
                phone.Tap(217, 125);
                // On a fresh home, as in the next test, tapping stage 2 leaves the stage select on
                // top; here the saved level file makes the tap open a screen.
                Assert.IsType<TTrialUserScreen>(phone.Top);
            }
        }

        [Fact]
        public void FailingStageOneOffersTryAgain()
        {
            using (TPhone phone = new TPhone().AtMenu())
            {
                phone.Tap(512, 147);
                TStageSelectScreen stages = (TStageSelectScreen)phone.Top;
                phone.Tap(217, 125);
                // Stage 2 is still locked on a new home, so the tap changes nothing.
                Assert.Same(stages, phone.Top);
                phone.Tap(90, 125);
                // No piece is dragged, so player 1 builds nothing and player 2 is expected to take
                // both rounds.
                phone.Until(() => phone.Top is MessageBoxScreen, 90);
                MessageBoxScreen result = (MessageBoxScreen)phone.Top;
                Assert.Equal("Images/tryagain", result.Button2.Name);
                Assert.Equal(2, TTowerFightScreen.FPlayer2Victory);
                // The retry button sits 365 and 232 pixels from the box's position; it restarts
                // stage 1 and clears player 2's victories.
                phone.Tap(result.Position.X + 365, result.Position.Y + 232);
                TTowerFightScreen again = (TTowerFightScreen)phone.Top;
                Assert.Equal("1", again.Stage.Name);
                Assert.Equal(0, TTowerFightScreen.FPlayer2Victory);
                phone.Back();
                phone.Run(1);
                Assert.Same(stages, phone.Top);
            }
        }

        [Fact]
        public void AStageTowerKeepsEveryPieceOfItsSchemeOnACommaCulture()
        {
            // The culture is saved and then restored in finally, because CurrentCulture stays on
            // the thread, and later tests may run on that thread.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            comma.NumberFormat.NumberDecimalSeparator = ",";
            comma.NumberFormat.NumberGroupSeparator = ".";
            // Under this culture, parsing the text 6.333333 with the current culture reads the dot
            // as a group separator and gives 6333333. The positions below therefore match only if
            // building the tower does not depend on the culture.
            CultureInfo.CurrentCulture = comma;
            try
            {
                using (TPhone phone = new TPhone().AtMenu())
                {
                    // Scheme 27, stage 7's fourth tower, has pieces at x = 4 and at y = 2.793968E-07.
                    TTowerGameStage stage = new TTowerGameStage { Name = "7", Data = new TPlayerData { Player1Data = new int[0], Player2Data = new[] { 27 } } };
                    // The round is built straight from a one-scheme stage and pushed on the screen
                    // manager, without going through the stage select.
                    TTowerFightScreen round = new TTowerFightScreen(TPlayMode.Campaign, stage);
                    phone.Game.ScreenManager.AddScreen(round);
                    // Player 2's pieces are the bodies whose sprite is a TSpriteEx tagged Play2;
                    // the test collects their world positions.
                    Vector2[] tower = round.World.BodyList.Where(b => b.ContainerSprite is TSpriteEx && "Play2".Equals(((TSpriteEx)b.ContainerSprite).Tag)).Select(b => b.Position).ToArray();
                    Assert.Equal(7, tower.Length);
                    // Vector2 equality compares floats exactly, so even the tiny y must come out
                    // to the same float.
                    Assert.Contains(new Vector2(6.333333f, 2.793968E-07f), tower);
                    Assert.Contains(new Vector2(6.833333f, -3.958333f), tower);
                }
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
