// Stand-in for Android.Preferences and the shared preferences of Android.Content: the app's default
// preferences are kept in a file under the user's application data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;

namespace Android.Content
{
    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        bool Commit();
    }
}

namespace Android.Preferences
{
    public static class PreferenceManager
    {
        public static ISharedPreferences GetDefaultSharedPreferences(Context context)
        {
            return new TFilePreferences(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "default.prefs"));
        }

        /// <summary>
        /// One "key=value" line a preference.
        /// </summary>
        class TFilePreferences : ISharedPreferences, ISharedPreferencesEditor
        {
            string FFile;
            Dictionary<string, string> FValues = new Dictionary<string, string>();

            public TFilePreferences(string file)
            {
                FFile = file;
                if (File.Exists(file))
                    FValues = File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]);
            }

            public string GetString(string key, string defValue)
            {
                return FValues.TryGetValue(key, out string value) ? value : defValue;
            }

            public ISharedPreferencesEditor Edit()
            {
                // Edit returns the preferences themselves, so a PutString shows in GetString at
                // once; on Android an editor's changes are seen only after Commit or apply.
                return this;
            }

            public ISharedPreferencesEditor PutString(string key, string value)
            {
                FValues[key] = value;
                return this;
            }

            public bool Commit()
            {
                File.WriteAllLines(FFile, FValues.Select(p => p.Key + "=" + p.Value));
                return true;
            }
        }
    }
}
