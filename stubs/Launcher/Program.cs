// Stand-in for the phone's launcher: creates the launcher activity of AndroidManifest.xml, Activity1, and
// has Android's OnCreate called on it. The game runs until it ends.
using System.Reflection;
using Android.App;
using TowerFightGame;

namespace Launcher
{
    static class Program
    {
        static void Main()
        {
            Activity1 activity = new Activity1();
            typeof(Activity).GetMethod("OnCreate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(activity, new object[] { null });
        }
    }
}
