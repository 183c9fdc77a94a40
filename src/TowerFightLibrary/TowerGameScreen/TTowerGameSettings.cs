namespace TowerFightLibrary.TowerGameScreen
{
    public static class TTowerGameSettings
    {
		/// <summary>
		/// Both methods are empty, so the chosen rule is never stored here.
		/// </summary>
		public async static void  ReadGameRule()
		{
		}

		public async static void SaveGameRule()
		{
		}
	}
}
