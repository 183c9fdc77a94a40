/*
 * Drives the screen stack from start to exit. The logo comes before the menu, and menu entries
 * push screens that the back key pops. A touch counts only where it is released. The program ends
 * by the exit entry or the back key. More games makes a browser call, and back on a message box
 * acts as cancel.
 */
using System;
using System.IO;
using System.Linq;
using FarseerPhysics.SamplesFramework;
using TowerFightLibrary;
using TowerFightLibrary.TowerGameScreen;
using Xunit;

namespace TowerFight.Tests
{
    public class ScreenSystemTests
    {
        [Fact]
        public void StartShowsTheLogoThenTheMenuOverTheBackground()
        {
            using (TPhone phone = new TPhone())
            {
                // After three frames the logo is expected to be still on top; AtMenu then waits up
                // to eight seconds for the menu.
                phone.Frames(3);
                Assert.IsType<TowerFightGame.GarritroLogoScreen>(phone.Top);
                phone.AtMenu();
                Assert.Equal(new[] { typeof(BackgroundScreen), typeof(MenuScreen) }, phone.Screens.Select(s => s.GetType()));
                // The background shows the version while the menu is on top, and opening the stage
                // select hides it.
                Assert.True(((BackgroundScreen)phone.Screens[0]).ShowVersion);
            }
        }

        [Fact]
        public void MenuEntryOpensItsScreenAndTheBackKeyClosesIt()
        {
            using (TPhone phone = new TPhone().AtMenu())
            {
                phone.Tap(512, 147);
                Assert.IsType<TStageSelectScreen>(phone.Top);
                Assert.False(((BackgroundScreen)phone.Screens[0]).ShowVersion);
                phone.Back();
                Assert.IsType<MenuScreen>(phone.Top);
                // Opening the entry a second time checks that it still works after a back.
                phone.Tap(512, 147);
                Assert.IsType<TStageSelectScreen>(phone.Top);
                phone.Back();
                Assert.IsType<MenuScreen>(phone.Top);
            }
        }

        [Fact]
        public void ATouchThatLeavesTheEntryBeforeLiftingOpensNothing()
        {
            using (TPhone phone = new TPhone().AtMenu())
            {
                // The press lands on the stage entry but the release comes at (100, 300), off the
                // entry, so no screen opens.
                phone.Drag(512, 147, 100, 300);
                Assert.IsType<MenuScreen>(phone.Top);
            }
        }

        [Fact]
        public void ExitEntryEndsTheProgram()
        {
            using (TPhone phone = new TPhone().AtMenu())
            {
                Assert.False(phone.HasEnded);
                phone.Tap(512, 497);
                // HasEnded runs a frame first, so the exit request from the tap has already been
                // handled.
                Assert.True(phone.HasEnded);
            }
        }

        [Fact]
        public void BackKeyOnTheMainMenuEndsTheProgram()
        {
            using (TPhone phone = new TPhone().AtMenu())
            {
                phone.Back();
                Assert.True(phone.HasEnded);
            }
        }

        [Fact]
        public void MoreGamesOpensTheHomePage()
        {
            // Console output is captured because more games writes a browser line there. The old
            // writer is put back in finally, before the assert reads the captured text.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            try
            {
                using (TPhone phone = new TPhone().AtMenu())
                {
                    Console.SetOut(output);
                    phone.Tap(914, 524);
                }
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("browser: http://www.gameportal.example", output.ToString());
        }

        [Fact]
        public void BackOnTheMessageBoxIsACancel()
        {
            using (TPhone phone = new TPhone().AtMenu())
            {
                phone.Tap(512, 217);
                TTowerFightScreen round = (TTowerFightScreen)phone.Top;
                phone.LoseFocus();
                Assert.IsType<MessageBoxScreen>(phone.Top);
                // Back on the pause box acts like continue: the same round returns, still in
                // construction.
                phone.Back();
                Assert.Same(round, phone.Top);
                Assert.Equal(TGameStatus.Construction, round.GameStatus);
            }
        }
    }
}
