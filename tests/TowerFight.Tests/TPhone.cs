using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Views;
using FarseerPhysics.SamplesFramework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using TowerFight;
using TowerFightLibrary;
using TowerFightGame;
using TowerFightLibrary.TowerGameScreen;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TowerFight.Tests
{
    /// <summary>
    /// A new start of the program on a new phone: its own data folders, the statics of a new process,
    /// and the game as Activity1 creates it, stepped frame by frame and touched through the touch screen.
    /// </summary>
    public sealed class TPhone : IDisposable
    {
        public readonly string Home;
        public readonly Activity1 Activity = new Activity1();
        public readonly TTowerFightGame Game;

        /// <summary>
        /// A home of an earlier phone starts the program again on that phone.
        /// </summary>
        public TPhone(string home = null)
        {
            // MonoGame takes the thread that first used it for its UI thread, and xunit may run each
            // test on another one: the game of this test lives on this test's thread.
            typeof(Game).Assembly.GetType("Microsoft.Xna.Framework.Threading").GetField("_mainThreadId", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Environment.CurrentManagedThreadId);
            Home = UseHome(home ?? NewHome());
            TGameCounter.Count = 0;
            TTowerGameOptions.GameRule = TGameRule.ThreeForTwo;
            Game = Activity.CreateGame();
        }

        public static string NewHome()
        {
            return Path.Combine(Path.GetTempPath(), "towerfight-" + Guid.NewGuid().ToString("N"));
        }

        /// <summary>
        /// The phone's data folders: documents in the home, application data in its .config.
        /// </summary>
        public static string UseHome(string home)
        {
            Directory.CreateDirectory(Path.Combine(home, ".config"));
            Environment.SetEnvironmentVariable("HOME", home);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(home, ".config"));
            return home;
        }

        public TGameScreen[] Screens
        {
            get { return Game.ScreenManager.GetScreens(); }
        }

        public TGameScreen Top
        {
            get { return Screens.LastOrDefault(); }
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Game.RunOneFrame();
        }

        /// <summary>
        /// Runs frames on the wall clock until the condition holds; fails past the time.
        /// </summary>
        public void Until(Func<bool> condition, double seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Game.RunOneFrame();
                System.Threading.Thread.Sleep(5);
            }
        }

        /// <summary>
        /// Starts the program and waits for the main menu to come in after the logo.
        /// </summary>
        public TPhone AtMenu()
        {
            Until(() => Top is MenuScreen, 8);
            Run(1.2);
            return this;
        }

        /// <summary>
        /// Runs frames for this many seconds of the wall clock.
        /// </summary>
        public void Run(double seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            Until(() => DateTime.Now >= end, seconds + 1);
        }

        /// <summary>
        /// The piece in the world under a point of the screen, or null.
        /// </summary>
        public static TSpriteEx PieceAt(TTowerFightScreen round, float x, float y)
        {
            return round.World.TestPointAll(round.Camera.ConvertScreenToWorld(new Vector2(x, y)))
                .Select(f => f.Body.ContainerSprite as TSpriteEx).FirstOrDefault(s => s != null && s.IsInWorld);
        }

        public void Touch(TouchLocationState state, float x, float y)
        {
            TouchScreen.Touch(state, new Vector2(x, y));
            Frames(2);
        }

        public void Tap(float x, float y)
        {
            Touch(TouchLocationState.Pressed, x, y);
            Touch(TouchLocationState.Released, x, y);
        }

        public void Drag(float fromX, float fromY, float toX, float toY)
        {
            Touch(TouchLocationState.Pressed, fromX, fromY);
            Touch(TouchLocationState.Moved, toX, toY);
            Touch(TouchLocationState.Released, toX, toY);
        }

        /// <summary>
        /// The back key: Escape goes down for a frame and up again.
        /// </summary>
        public void Back()
        {
            List<Keys> keys = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            keys.Add(Keys.Escape);
            Frames(1);
            keys.Remove(Keys.Escape);
            Frames(1);
        }

        /// <summary>
        /// MonoGame's platform under the game: it runs the loop and keeps the focus.
        /// </summary>
        object Platform
        {
            get { return typeof(Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game); }
        }

        /// <summary>
        /// The program was asked to end: MonoGame's platform leaves its run loop.
        /// </summary>
        public bool HasEnded
        {
            get
            {
                Frames(1);
                return (int)Platform.GetType().GetField("_isExiting", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Platform) > 0;
            }
        }

        /// <summary>
        /// The game loses the focus (Game.Deactivated) and gets it back.
        /// </summary>
        public void LoseFocus()
        {
            PropertyInfo active = Platform.GetType().GetProperty("IsActive");
            active.SetValue(Platform, false);
            Frames(1);
            active.SetValue(Platform, true);
            Frames(1);
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }
}
