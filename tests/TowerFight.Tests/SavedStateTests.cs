/*
 * Checks what the game keeps in the phone's folders from one start to the next. The chosen rule
 * must be read back on the first frame of a new start on the same home. The user id file under
 * .config must be made again when deleted. The IMEI must stay steady, and the user must count as a
 * trial user.
 */
using System.IO;
using System.Threading.Tasks;
using TowerFightLibrary.GameScreen;
using TowerFightLibrary.TowerGameScreen;
using Xunit;

namespace TowerFight.Tests
{
    public class SavedStateTests
    {
        [Fact]
        public void TheChosenRuleIsReadBackAtTheNextStart()
        {
            string home;
            using (TPhone phone = new TPhone().AtMenu())
            {
                home = phone.Home;
                phone.Tap(512, 357);
                Assert.IsType<TOptionScreen>(phone.Top);
                phone.Tap(512, 332);
                Assert.Equal(TGameRule.FiveForThree, TTowerGameOptions.GameRule);
                Assert.IsType<FarseerPhysics.SamplesFramework.MenuScreen>(phone.Top);
            }
            using (TPhone phone = new TPhone(home))
            {
                // The constructor resets the rule, so the default shows until the first frame, and
                // the saved choice is read in during that frame.
                Assert.Equal(TGameRule.ThreeForTwo, TTowerGameOptions.GameRule);
                phone.Frames(1);
                Assert.Equal(TGameRule.FiveForThree, TTowerGameOptions.GameRule);
            }
        }

        [Fact]
        public async Task TheUserIdAndImeiAreKeptAndANewIdIsMadeWhenTheFileIsMissing()
        {
            // Fresh folders are set up without a game, because these calls are static.
            string home = TPhone.UseHome(TPhone.NewHome());
            string created = await TUserPhoneState.CreateUserId();
            Assert.Equal(created, await TUserPhoneState.GetUserId());
            // The id file lives in .config, the folder that XDG_CONFIG_HOME points to.
            File.Delete(Path.Combine(home, ".config", "tfuser.id"));
            string renewed = await TUserPhoneState.GetUserId();
            Assert.NotEqual(created, renewed);
            Assert.Equal(renewed, await TUserPhoneState.GetUserId());
            Assert.Equal(TUserPhoneState.Imei, TUserPhoneState.Imei);
            Assert.True(TUserPhoneState.IsTrial);
        }
    }
}
