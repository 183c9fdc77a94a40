/*
 * Enums for object direction, option item kind, play mode and game rule. Direction and mode values
 * are fixed integers starting at 0.
 */
using FarseerPhysics.SamplesFramework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Factories;
using FarseerPhysics.Collision;
using FarseerPhysics.Common;

namespace TowerFightLibrary.TowerGameScreen
{
    public enum TObjectDirection
    {
        LeftToRight = 0,
        RightToLeft = 1,
    }

    public enum TOptionItemType
    {
        Title,
        Item,
    }

    public enum TPlayMode
    {
        PlayerVsComputer = 0,
        PlayerVsPlayer = 1,
        Campaign = 2,
    }

    public enum TGameRule
    {
        /// <summary>
        /// Each rule's value equals the first number in its name, 3, 5 or 7, so a cast to int gives
        /// that number.
        /// </summary>
        ThreeForTwo = 3,
        FiveForThree = 5,
        SevenForFour = 7,
    }
}
