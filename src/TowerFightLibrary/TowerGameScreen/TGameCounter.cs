/*
 * Static count of fights started; RunTowerGame reads it to gate trial play.
 */
namespace TowerFightLibrary.TowerGameScreen
{
	public static class TGameCounter
	{
		public static int Count;
	}
}
