/*
 * Scales positions and lengths between pixels and physics units with one shared ratio of pixels
 * per physics unit: multiplying gives pixels, dividing gives physics units.
 */
using Microsoft.Xna.Framework;

namespace FarseerPhysics.SamplesFramework
{
    /// <summary>
    /// Converts between display units (pixels) and the physics world's units.
    /// </summary>
    public static class ConvertUnits
    {
        /// <summary>
        /// Default 100, so 250 pixels are 2.5 physics units; the value is static, so a change
        /// through SetDisplayUnitToSimUnitRatio affects every later conversion.
        /// </summary>
        private static float FDisplayUnitsToSimUnitsRatio = 100f;

        public static void SetDisplayUnitToSimUnitRatio(float displayUnitsPerSimUnit)
        {
            FDisplayUnitsToSimUnitsRatio = displayUnitsPerSimUnit;
        }

        public static float ToDisplayUnits(float simUnits)
        {
            return simUnits * FDisplayUnitsToSimUnitsRatio;
        }

        public static Vector2 ToDisplayUnits(Vector2 simUnits)
        {
            return simUnits * FDisplayUnitsToSimUnitsRatio;
        }

        public static float ToSimUnits(float displayUnits)
        {
            return displayUnits / FDisplayUnitsToSimUnitsRatio;
        }

        public static Vector2 ToSimUnits(Vector2 displayUnits)
        {
            return displayUnits / FDisplayUnitsToSimUnitsRatio;
        }
    }
}
