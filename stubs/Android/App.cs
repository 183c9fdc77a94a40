// Stand-in for Android.App, Android.Content and Android.OS (Xamarin.Android bindings): the activity and
// context members that the game calls. No Android here: resources come from the output's Resources and
// Assets folders, and the browser that an ACTION_VIEW intent opens prints the address it was given.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content.Res;
using Android.Views;

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Net
{
    public class Uri
    {
        string FAddress;

        public static Uri Parse(string address)
        {
            return new Uri { FAddress = address };
        }

        public override string ToString()
        {
            return FAddress;
        }
    }
}

namespace Android.Content
{
    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";

        public string Action { get; private set; }
        public Android.Net.Uri Data { get; private set; }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }
    }

    public class Context
    {
        AssetManager FAssets = new AssetManager();

        public AssetManager Assets
        {
            get { return FAssets; }
        }

        /// <summary>
        /// The string of the values resources whose name the app's Resource.String gives this id.
        /// </summary>
        public string GetString(int resId)
        {
            Type strings = GetType().Assembly.GetTypes().First(t => t.FullName.EndsWith(".Resource+String"));
            string name = strings.GetFields().First(f => f.IsLiteral && (int)f.GetRawConstantValue() == resId).Name;
            XDocument values = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "values", "Strings.xml"));
            return values.Root.Elements("string").First(e => (string)e.Attribute("name") == name).Value;
        }

        /// <summary>
        /// Only the browser is here: an ACTION_VIEW intent prints the address that it opens.
        /// </summary>
        public void StartActivity(Intent intent)
        {
            if (intent.Action != Intent.ActionView)
                throw new ActivityNotFoundException(intent.Action);
            Console.WriteLine("browser: " + intent.Data);
        }
    }

    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string action) : base("No activity handles " + action)
        {
        }
    }
}

namespace Android.Content.Res
{
    public class AssetFileDescriptor : IDisposable
    {
        public string FileName { get; internal set; }
        public long Length { get; internal set; }

        /// <summary>
        /// The stand-in holds no open file, so there is nothing to close.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class AssetManager
    {
        /// <summary>
        /// The assets are the files under the output's Assets folder; a missing one throws, as on the phone.
        /// </summary>
        public AssetFileDescriptor OpenFd(string fileName)
        {
            FileInfo file = new FileInfo(Path.Combine(AppContext.BaseDirectory, "Assets", fileName));
            if (!file.Exists)
                throw new FileNotFoundException(fileName);
            return new AssetFileDescriptor { FileName = file.FullName, Length = file.Length };
        }
    }
}

namespace Android.App
{
    public class Activity : Android.Content.Context
    {
        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState)
        {
        }

        /// <summary>
        /// The view fills the phone's screen, whose touches go to the game that runs in it.
        /// </summary>
        public void SetContentView(View view)
        {
            TouchScreen.FollowMouse();
        }
    }
}
