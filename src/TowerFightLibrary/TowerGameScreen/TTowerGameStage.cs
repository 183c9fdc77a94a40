/*
 * Holds one stage's progress and stores it in a small binary file in the user's documents folder,
 * named after the stage. Save writes Locked, Passed and Stars, and Read loads them back into this
 * instance. Both swallow every exception, so a missing file leaves the fields as they were.
 */
using System;
using System.Text;
using System.IO;

namespace TowerFightLibrary.TowerGameScreen
{
	public class TTowerGameStage
	{
		public string Name{get;set;}
		public bool Passed{get;set;}
		public byte Stars{get;set;}
		public TPlayerData Data{get;set;}
		public object Tag{get;set;}
		public bool Locked{get; set; }
		public int CurrentStage { get; set; }
		public async void Save()
		{
			string dir=Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments,Environment.SpecialFolderOption.Create);
			if(!Directory.Exists(dir))
			{
				Directory.CreateDirectory(dir);
			}
			string filename=Path.Combine(dir,"towergame.level"+this.Name);
			try
			{
				using(FileStream fs=new FileStream(filename,FileMode.Create))
				{
					// File layout: one byte for Locked, one byte for Passed, then Stars as a
					// 16-bit value.
					byte[] data=BitConverter.GetBytes(this.Locked);
					fs.Write(data,0,data.Length);
					data=BitConverter.GetBytes(this.Passed);
					fs.Write(data,0,data.Length);
					data=BitConverter.GetBytes((Int16)this.Stars);
					fs.Write(data,0,data.Length);
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Reads this instance.
		/// </summary>
		public async void Read()
		{
			string dir=Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
			string filename=Path.Combine(dir,"towergame.level"+this.Name);
			try
			{
				using(FileStream fs=new FileStream(filename,FileMode.Open))
				{
					// Reads one byte for each flag and only the first byte of the 16-bit Stars
					// field.
					byte[] data=new byte[1];
					fs.Read(data,0,data.Length);
					Locked=BitConverter.ToBoolean(data,0);
					fs.Read(data,0,data.Length);
					Passed=BitConverter.ToBoolean(data,0);
					data=new byte[1];
					fs.Read(data,0,data.Length);
					Stars=data[0];
					fs.Close();
					
				}
			}
			catch
			{
			}
		}

		public TTowerGameStage()
		{
			Data=null;
			Stars=0;
			// New stages start locked with no stars, and these values remain if Read finds no
			// file.
			Locked=true;
		}
		/// <summary>
		/// Clone this instance.
		/// </summary>
		/// <returns>The clone.</returns>
		public TTowerGameStage Clone()
		{
			// Copies the player arrays so the clone can be changed on its own, while Tag stays
			// shared. Data and both of its arrays must be non-null.
			TTowerGameStage ret=new TTowerGameStage();
			ret.Name=this.Name;
			ret.Passed=this.Passed;
			ret.Stars=this.Stars;
			ret.Data=new TPlayerData();
			ret.Data.Player1Data=new int[this.Data.Player1Data.Length];
			Array.Copy(this.Data.Player1Data,ret.Data.Player1Data,this.Data.Player1Data.Length);
			ret.Data.Player2Data=new int[this.Data.Player2Data.Length];
			Array.Copy(this.Data.Player2Data,ret.Data.Player2Data,this.Data.Player2Data.Length);
			ret.Data.GameRule=this.Data.GameRule;
			ret.Tag=this.Tag;
			ret.Locked=this.Locked;
			ret.CurrentStage=this.CurrentStage;
			return ret;
		}
	}
}
