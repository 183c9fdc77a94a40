/*
 * Plays asset sounds through one SoundPool shared by all instances, with up to 5 streams at once.
 * Each instance keeps the sound id from its load and the stream id from its last Play, and Stop,
 * Pause and Resume act on that stream.
 */
using Android.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Android.Media;

namespace TowerFightGame
{
    public class SoundEffectEx
    {
        static SoundPool FSoundPool = new SoundPool(5, Stream.Music, 0);

        /// <summary>
        /// -1 means not loaded, and Play does nothing then.
        /// </summary>
        int FResId = -1;
        int FPlayId = -1;

        public SoundEffectEx()
        {
        }

        public SoundEffectEx(string resname)
        {
            LoadContent(resname);
        }

        public void LoadContent(string resname)
        {
            // The pool keeps its own copy of the descriptor, so this one is closed after the load.
            using (Android.Content.Res.AssetFileDescriptor afd = TowerFightApplication.CurrContext.Assets.OpenFd(resname))
            {
                FResId = FSoundPool.Load(afd, 1);
            }
        }

        public void Play()
        {
            if (FResId >= 0)
            {
                // Full volume on both sides, priority 0, no loop, normal rate. Each call replaces
                // FPlayId, so only the latest stream can be controlled.
                FPlayId = FSoundPool.Play(FResId, 1.0f, 1.0f, 0, 0, 1.0f);
            }
        }

        public void Stop()
        {
            FSoundPool.Stop(FPlayId);
        }

        public void Pause()
        {
            FSoundPool.Pause(FPlayId);
        }

        public void Resume()
        {
            FSoundPool.Resume(FPlayId);
        }

        public void Release()
        {
            // Frees this sound from the shared pool.
            FSoundPool.Unload(FResId);
        }

    }
}
