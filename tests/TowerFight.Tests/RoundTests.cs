/*
 * Plays rounds of the two-player and training modes through taps and drags. Each outcome is read
 * from TTowerFightScreen's static victory counters and from the screen on top. Screen points map
 * to world points at 24 pixels per unit around x = 512, which is how the drag back into the box
 * computes its start. The tests cover the height comparison and the draw, piece rotation, the half
 * of the field each side may build in, the box at the end of the match, pausing by button and by
 * focus loss, and the ad screen shown to a trial user.
 */
using System;
using FarseerPhysics.SamplesFramework;
using TowerFightLibrary;
using TowerFightLibrary.TowerGameScreen;
using Xunit;

namespace TowerFight.Tests
{
    /// <summary>
    /// Rounds and matches of training and two players. The first piece of player 1's box is at (20, 40),
    /// of player 2's at (1004, 40).
    /// </summary>
    public class RoundTests
    {
        [Fact]
        public void TwoPlayersBuildAndTheHigherTowerTakesTheFlag()
        {
            using (TPhone phone = new TPhone().AtMenu())
            {
                // The menu entry at (512, 287) opens a two-player round.
                phone.Tap(512, 287);
                TTowerFightScreen round = (TTowerFightScreen)phone.Top;
                // Screen y grows downward, so player 1's piece at y 150 stands higher than player
                // 2's at y 300, and player 1 is expected to win.
                phone.Drag(20, 40, 300, 150);
                phone.Drag(1004, 40, 800, 300);
                Assert.Equal("Play1", TPhone.PieceAt(round, 300, 150).Tag);
                Assert.Equal("Play2", TPhone.PieceAt(round, 800, 300).Tag);
                phone.Until(() => round.GameStatus == TGameStatus.FightComplete, 60);
                Assert.Equal(1, TTowerFightScreen.FPlayer1Victory);
                Assert.Equal(0, TTowerFightScreen.FPlayer2Victory);
                // After the result, a new round replaces this one within eight seconds.
                phone.Until(() => phone.Top is TTowerFightScreen && phone.Top != round, 8);
            }
        }

        [Fact]
        public void TowersOfEqualHeightDrawAndNoSideTakesTheFlag()
        {
            using (TPhone phone = new TPhone().AtMenu())
            {
                phone.Tap(512, 287);
                TTowerFightScreen round = (TTowerFightScreen)phone.Top;
                phone.Drag(20, 40, 300, 300);
                phone.Drag(1004, 40, 800, 450);
                // Size.Y * 12 is half a piece's height in pixels at 24 pixels per unit, so top is
                // the screen y of the upper edge of player 1's piece; for Size.Y = 2 that is 300 -
                // 24 = 276.
                float top = 300 - TPhone.PieceAt(round, 300, 300).Size.Y * 12;
                // Player 2's piece is dragged so that its centre sits its own half height below
                // that edge, which puts both tops at the same y and should end the round with no
                // winner.
                phone.Drag(800, 450, 800, top + TPhone.PieceAt(round, 800, 450).Size.Y * 12);
                phone.Until(() => round.GameStatus == TGameStatus.FightComplete, 60);
                Assert.Equal(0, TTowerFightScreen.FPlayer1Victory);
                Assert.Equal(0, TTowerFightScreen.FPlayer2Victory);
            }
        }

        [Fact]
        public void PiecesRotateOnATapKeepToTheirHalfAndGoBackIntoTheBox()
        {
            using (TPhone phone = new TPhone().AtMenu())
            {
                phone.Tap(512, 287);
                TTowerFightScreen round = (TTowerFightScreen)phone.Top;
                phone.Drag(20, 40, 300, 150);
                TSpriteEx piece = TPhone.PieceAt(round, 300, 150);
                phone.Tap(300, 150);
                // A tap turns the piece by 0.785 radians, about a quarter of pi.
                Assert.Equal(0.785f, piece.Body.Rotation, 3);
                phone.Drag(300, 150, 700, 150);
                // When dragged toward x 700, past the centre line at 512, the piece stops at world
                // x = -Size.X / 2, so its right edge rests on world x = 0.
                Assert.Equal(-piece.Size.X / 2, piece.Body.Position.X, 3);
                // The drag starts at the piece's current screen x, which is 512 plus 24 per world
                // unit. It ends in the box row at y 40, which takes the piece out of the world and
                // undoes its rotation.
                phone.Drag(512 + piece.Body.Position.X * 24, 150, 300, 40);
                Assert.False(piece.IsInWorld);
                Assert.Equal(0, piece.Body.Rotation);
            }
        }

        [Fact]
        public void TrainingMatchEndsInTheFinalBoxAndPlaysAgain()
        {
            using (TPhone phone = new TPhone().AtMenu())
            {
                phone.Tap(512, 217);
                // No piece is placed, so the computer is expected to win the best of three, and
                // the final box comes up.
                phone.Until(() => phone.Top is MessageBoxScreen, 100);
                MessageBoxScreen final = (MessageBoxScreen)phone.Top;
                Assert.Equal("Images/finalresult2", final.Content.Name);
                Assert.Equal(0, TTowerFightScreen.FPlayer1Victory);
                Assert.Equal(2, TTowerFightScreen.FPlayer2Victory);
                // The play-again button sits at (150, 234) inside the box.
                phone.Tap(final.Position.X + 150, final.Position.Y + 234);
                Assert.IsType<TTowerFightScreen>(phone.Top);
                Assert.Equal(0, TTowerFightScreen.FPlayer2Victory);
                // The constructor reset the counter to 0. The two rounds of the match plus the new
                // one bring it to 3, which fits one count per round started.
                Assert.Equal(3, TGameCounter.Count);
            }
        }

        [Fact]
        public void PauseButtonDuringTheFightOffersReturnToMenu()
        {
            using (TPhone phone = new TPhone().AtMenu())
            {
                phone.Tap(512, 217);
                TTowerFightScreen round = (TTowerFightScreen)phone.Top;
                phone.Until(() => round.GameStatus == TGameStatus.Fighting, 30);
                // (512, 40) is the pause button; the test taps it only after the round reaches the
                // fighting stage.
                phone.Tap(512, 40);
                MessageBoxScreen pause = (MessageBoxScreen)phone.Top;
                Assert.Equal("Images/gamepaused2", pause.Content.Name);
                phone.Tap(pause.Position.X + 148, pause.Position.Y + 214);
                Assert.IsType<MenuScreen>(phone.Top);
            }
        }

        [Fact]
        public void FocusLossPausesTheRoundAndContinueResumesTheCountdown()
        {
            using (TPhone phone = new TPhone().AtMenu())
            {
                phone.Tap(512, 217);
                TTowerFightScreen round = (TTowerFightScreen)phone.Top;
                DateTime start = DateTime.Now;
                phone.Run(1);
                phone.LoseFocus();
                MessageBoxScreen pause = (MessageBoxScreen)phone.Top;
                phone.Run(5);
                phone.Tap(pause.Position.X + 368, pause.Position.Y + 214);
                Assert.Same(round, phone.Top);
                // About 27 seconds have passed on the clock, five or more of them paused. The
                // round must still be in construction and must reach fighting within six more
                // seconds, so the paused time is not counted.
                phone.Until(() => (DateTime.Now - start).TotalSeconds > 27, 30);
                Assert.Equal(TGameStatus.Construction, round.GameStatus);
                phone.Until(() => round.GameStatus == TGameStatus.Fighting, 6);
            }
        }

        [Fact]
        public void FromTheFifthRoundATrialUserSeesTheAdScreenFirst()
        {
            using (TPhone phone = new TPhone().AtMenu())
            {
                // The counter is set after the constructor's reset, so the next round is the
                // fifth.
                TGameCounter.Count = 4;
                phone.Tap(512, 217);
                Assert.IsType<TTrialUserScreen>(phone.Top);
                Assert.Equal(Android.Views.ViewStates.Visible, TowerFightGame.Activity1.FAdPanel.Visibility);
                // The ad screen leaves by itself within twelve seconds; by then the ad panel must
                // be hidden and the round counted.
                phone.Until(() => phone.Top is TTowerFightScreen, 12);
                Assert.Equal(Android.Views.ViewStates.Gone, TowerFightGame.Activity1.FAdPanel.Visibility);
                Assert.Equal(5, TGameCounter.Count);
            }
        }
    }
}
