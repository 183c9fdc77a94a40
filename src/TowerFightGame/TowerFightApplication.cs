/*
 * Holds the current activity in a static field; SoundEffectEx opens assets through it.
 */
using Android.App;

namespace TowerFightGame
{
    public static class TowerFightApplication
    {
        public static Activity CurrContext;
    }
}
