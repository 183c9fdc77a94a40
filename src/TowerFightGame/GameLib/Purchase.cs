using TowerFightGame.GameCenter;
using TowerFightLibrary.TowerGameScreen;

namespace Win8TowerFight.GameLib
{
    public static class Purchase
    {
        /// <summary>
        /// Reports the play mode's name, with its argument, to the game portal.
        /// </summary>
        public static void RecordUserAction(TPlayMode mode, string args)
        {
            FyGameCenter.Instance.AddAction(mode.ToString(), args);
        }
    }
}
