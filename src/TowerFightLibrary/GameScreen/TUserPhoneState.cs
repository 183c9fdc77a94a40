/*
 * Static helpers for per-install identity and trial state, kept in small binary files under the
 * application data folder and in default shared preferences. GetUserId reads the stored id and
 * falls back to CreateUserId, which writes a new one. TrialEndDate reads and writes a year, month
 * and day, and IsTrial compares today's date against it.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using TowerFightGame;

namespace TowerFightLibrary.GameScreen
{
	public static class TUserPhoneState
	{
		public static bool IsChinese {
			get {
				// True for any culture name that starts with "zh", such as "zh-CN" or "zh-TW".
				return System.Globalization.CultureInfo.CurrentCulture.Name.StartsWith ("zh");
			}
		}

		public async static Task<string> CreateUserId ()
		{
			Guid guid = Guid.NewGuid ();
			// The id is a new GUID, the upper-cased culture name and the local time, joined by
			// '@'.
			string userID = string.Format ("{0}@{1}@{2}", guid.ToString (), System.Globalization.CultureInfo.CurrentCulture.Name.ToUpper (), DateTime.Now.ToString ("yyyy-MM-dd HH:mm:ss"));

			string path = System.Environment.GetFolderPath (System.Environment.SpecialFolder.ApplicationData);
			if (!System.IO.Directory.Exists (path))
				System.IO.Directory.CreateDirectory (path);
			// FileMode.Create overwrites any earlier id. The file holds a 4-byte length in
			// BitConverter's byte order, followed by the UTF-8 text.
			using (System.IO.FileStream fs = new System.IO.FileStream (System.IO.Path.Combine (path, "tfuser.id"), System.IO.FileMode.Create)) {
				byte[] bdate = System.Text.Encoding.UTF8.GetBytes (userID);
				byte[] bdate_length = BitConverter.GetBytes (bdate.Length);
				fs.Write (bdate_length, 0, bdate_length.Length);
				fs.Write (bdate, 0, bdate.Length);
			}
			return userID;
		}

		public async static Task<string> GetUserId ()
		{
			string ret = "";
			string file = System.IO.Path.Combine (System.Environment.GetFolderPath (System.Environment.SpecialFolder.ApplicationData), "tfuser.id");
			if (System.IO.File.Exists (file)) {
				try {
					using (System.IO.Stream fs = new System.IO.FileStream (file, System.IO.FileMode.Open)) {
						byte[] blength = new byte[4];
						fs.Read (blength, 0, blength.Length);
						// Reuses the buffer for the text, sized by the stored length.
						blength = new byte[BitConverter.ToInt32 (blength, 0)];
						fs.Read (blength, 0, blength.Length);
						ret = System.Text.Encoding.UTF8.GetString (blength, 0, blength.Length);
					}
				} catch  (Exception){ 
				}
			}

			//如果读取文件出错，或读取的内容为空
			if (string.IsNullOrEmpty (ret)) {
				ret = await CreateUserId ();
			}
			return ret;
		}

		public static bool IsTrial {
			get {
				// With no readable trial file, TrialEndDate is yesterday, so this returns true.
				return DateTime.Now.Date > TrialEndDate;
			}
		}

		public static string Imei {
			get {
				var settings = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences (TowerFightApplication.CurrContext);
				string ret = settings.GetString ("userimei", "");
				// Created once as a GUID and committed, so later reads return the same value.
				if (string.IsNullOrEmpty (ret)) {
					ret = Guid.NewGuid ().ToString ();
					settings.Edit ().PutString ("userimei", ret).Commit ();
				}
				return ret;
			}
		}

		public static DateTime TrialEndDate {
			get {
				// Fallback used when the file is missing, unreadable or holds an invalid date.
				DateTime ret = DateTime.Now.Date.AddDays (-1);
				try {
					using (System.IO.FileStream fs = new System.IO.FileStream (System.IO.Path.Combine (System.Environment.GetFolderPath (System.Environment.SpecialFolder.ApplicationData), "tftrial.event"), System.IO.FileMode.Open)) {
						int year = 0, month = 0, day = 0;
						byte[] timedata = new byte[12];
						fs.Read (timedata, 0, timedata.Length);
						// Three 4-byte ints at offsets 0, 4 and 8, in the order the setter writes
						// them.
						year = BitConverter.ToInt32 (timedata, 0);
						month = BitConverter.ToInt32 (timedata, 4);
						day = BitConverter.ToInt32 (timedata, 8);
						ret = new DateTime (year, month, day);
					}
				} catch {
				}

				return ret;
			}
			set {


				string path = System.Environment.GetFolderPath (System.Environment.SpecialFolder.ApplicationData);
				string file = System.IO.Path.Combine (path, "tftrial.event");

				if (!System.IO.Directory.Exists (path))
					System.IO.Directory.CreateDirectory (path);
				using (System.IO.FileStream fs = new System.IO.FileStream (file, System.IO.FileMode.Create)) {
					byte[] todata = BitConverter.GetBytes (value.Year);
					fs.Write (todata, 0, todata.Length);
					todata = BitConverter.GetBytes (value.Month);
					fs.Write (todata, 0, todata.Length);
					todata = BitConverter.GetBytes (value.Day);
					fs.Write (todata, 0, todata.Length);
				}


			}
		}
	}
}
