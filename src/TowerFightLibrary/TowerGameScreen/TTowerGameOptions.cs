/*
 * Shared game rule, ThreeForTwo by default, deciding how many wins end a match.
 */
using FarseerPhysics.SamplesFramework;
namespace TowerFightLibrary.TowerGameScreen
{
	public static class TTowerGameOptions
	{
		public static TGameRule GameRule=TGameRule.ThreeForTwo;
	}
}
