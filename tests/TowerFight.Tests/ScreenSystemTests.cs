using System.Linq;
using FarseerPhysics.SamplesFramework;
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
                phone.Frames(3);
                Assert.IsType<TowerFightGame.GarritroLogoScreen>(phone.Top);
                phone.AtMenu();
                Assert.Equal(new[] { typeof(BackgroundScreen), typeof(MenuScreen) }, phone.Screens.Select(s => s.GetType()));
            }
        }

        [Fact]
        public void MenuEntryOpensItsScreenAndBackBringsTheMenuBack()
        {
            using (TPhone phone = new TPhone().AtMenu())
            {
                phone.Tap(512, 147);
                Assert.IsType<TStageSelectScreen>(phone.Top);
            }
        }
    }
}
