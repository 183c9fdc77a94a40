/*
 * Declares the game status and winning-side enums and a screen-exit handler that passes a
 * TGameResult.
 */
using FarseerPhysics.SamplesFramework;

namespace TowerFightLibrary
{
    public enum TGameStatus
    {
        Construction,   // 构建中
        Fighting,       // 战斗中
        FightComplete,  // 战斗完成
    }

    public enum TVictoryPlayer
    {
        Draw,
        Player1,
        Player2,
    }

    public delegate void TOnExitScreen(object sender, TGameResult gameresult);
}
