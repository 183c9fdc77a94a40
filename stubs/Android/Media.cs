// Stand-in for Android.Media.SoundPool: loads keep real sound ids and plays keep real stream ids and
// states, but no audio is made.
using System.Collections.Generic;
using Android.Content.Res;

namespace Android.Media
{
    public enum Stream
    {
        Music = 3
    }

    public class SoundPool
    {
        enum TStreamState
        {
            Playing,
            Paused,
            Stopped
        }

        int FLastSoundId;
        int FLastStreamId;
        Dictionary<int, AssetFileDescriptor> FSounds = new Dictionary<int, AssetFileDescriptor>();
        Dictionary<int, TStreamState> FStreams = new Dictionary<int, TStreamState>();

        /// <summary>
        /// maxStreams is ignored, so any number of streams stay open, unlike Android, which stops
        /// streams beyond it.
        /// </summary>
        public SoundPool(int maxStreams, Stream streamType, int srcQuality)
        {
        }

        public int Load(AssetFileDescriptor afd, int priority)
        {
            FSounds[++FLastSoundId] = afd;
            return FLastSoundId;
        }

        /// <summary>
        /// A new stream id, or 0 when the sound is not loaded.
        /// </summary>
        public int Play(int soundID, float leftVolume, float rightVolume, int priority, int loop, float rate)
        {
            if (!FSounds.ContainsKey(soundID))
                return 0;
            // Streams stay Playing until stopped; on Android a non-looping stream ends with its
            // sound.
            FStreams[++FLastStreamId] = TStreamState.Playing;
            return FLastStreamId;
        }

        public void Stop(int streamID)
        {
            if (FStreams.ContainsKey(streamID))
                FStreams[streamID] = TStreamState.Stopped;
        }

        public void Pause(int streamID)
        {
            if (FStreams.ContainsKey(streamID) && FStreams[streamID] == TStreamState.Playing)
                FStreams[streamID] = TStreamState.Paused;
        }

        public void Resume(int streamID)
        {
            if (FStreams.ContainsKey(streamID) && FStreams[streamID] == TStreamState.Paused)
                FStreams[streamID] = TStreamState.Playing;
        }

        public bool Unload(int soundID)
        {
            return FSounds.Remove(soundID);
        }
    }
}
