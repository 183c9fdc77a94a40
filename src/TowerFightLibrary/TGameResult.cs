/*
 * Holds the outcome of one game in two public fields, with no logic of its own: which side won and
 * a two-component result value.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerPhysics.SamplesFramework;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Input;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using System.Xml.Serialization;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace TowerFightLibrary
{
    public class TGameResult
    {
        /// <summary>
        /// Winning side, taken from the values TVictoryPlayer defines.
        /// </summary>
        public TVictoryPlayer VictoryPlayer;
        public Vector2 Result;
    }
}
