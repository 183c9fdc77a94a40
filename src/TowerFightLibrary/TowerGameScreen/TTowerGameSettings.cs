using System;
using System.IO;

namespace TowerFightLibrary.TowerGameScreen
{
    public static class TTowerGameSettings
    {
		/// <summary>
		/// The chosen rule is kept as a 4 byte int in the folder of the stage files. With no file the
		/// rule stays as it is.
		/// </summary>
		public async static void  ReadGameRule()
		{
			string filename=Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments,Environment.SpecialFolderOption.DoNotVerify),"towergame.rule");
			try
			{
				using(FileStream fs=new FileStream(filename,FileMode.Open))
				{
					byte[] data=new byte[4];
					fs.Read(data,0,data.Length);
					TTowerGameOptions.GameRule=(TGameRule)BitConverter.ToInt32(data,0);
				}
			}
			catch
			{
			}
		}

		public async static void SaveGameRule()
		{
			string dir=Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments,Environment.SpecialFolderOption.Create);
			using(FileStream fs=new FileStream(Path.Combine(dir,"towergame.rule"),FileMode.Create))
			{
				byte[] data=BitConverter.GetBytes((int)TTowerGameOptions.GameRule);
				fs.Write(data,0,data.Length);
			}
		}
	}
}
