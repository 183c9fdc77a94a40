/*
 * Plays one round of a two-sided tower-building fight on a Farseer physics world. Each side drags
 * pieces out of a tray onto its own half of the screen; then physics runs while tanks fire, and
 * the side whose piece stands highest wins. LoadContent builds the pieces, the ground edge, the
 * tray and two vehicles, and ends by setting GameStatus to Construction. From there Update moves
 * GameStatus through Construction, Fighting and FightComplete on wall-clock timers, and the
 * GameStatus setter does the switching of bodies, sounds and firing. CalculateResult measures the
 * tower height by probing the world, and once the result has shown for its time the screen exits
 * and raises OnExitScreen. FBlocks is the shared list of pieces; Update, Draw and the ground
 * collision handler lock it, and tagged pieces that touch the ground are removed from it and from
 * the world.
 */
namespace TowerFightLibrary
{
    using FarseerPhysics.Dynamics;
    using FarseerPhysics.Dynamics.Contacts;
    using FarseerPhysics.Factories;
    using FarseerPhysics.SamplesFramework;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input.Touch;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using TowerFightGame;
    using TowerFightGame.GameLib.ScreenSystem;
    using TowerFightLibrary.GameScreen;
    using TowerFightLibrary.TowerGameScreen;

    /// <summary>
    /// Keeps all round state on the instance except the two static win tallies, which outlive the
    /// screen and drive the flag rows. The screen owns its sounds, pieces and vehicles, and
    /// releases them on unload or restart. TPlayMode decides who builds side two: in PlayerVsPlayer
    /// both sides build by hand, while in PlayerVsComputer and Campaign side two is loaded from a
    /// stored tower scheme.
    /// </summary>
    public class TTowerFightScreen : PhysicsGameScreen
    {
        /// <summary>
        /// Tap rotation steps by this value (about a quarter of pi, 45 degrees).
        /// </summary>
        private const float QuarterPi = 0.785f;
        /// <summary>
        /// Number of flags drawn for each side. InitGames sets it from the game rule: 2 for
        /// ThreeForTwo, 3 for FiveForThree and 4 for SevenForFour. Any other rule keeps this
        /// initial 3.
        /// </summary>
        private int FTotalFight = 3;
        /// <summary>
        /// Player positions in world units. LoadContent overwrites both with -15 and 15 before the
        /// vehicles are placed at their X.
        /// </summary>
        private Vector2 FPlay1Pos = new Vector2(-8f, -10f);
        private Vector2 FPlay2Pos = new Vector2(10f, -10f);
        /// <summary>
        /// Screen-pixel rectangle of the piece tray, the full viewport width and 80 px tall at the
        /// top. Its height also pushes the countdown and the flags down during construction, and
        /// its bottom edge is the line above which a dropped piece goes back into the tray.
        /// </summary>
        private Rectangle FObjectBoxPos;
        /// <summary>
        /// Ground edge body. Any tagged piece it touches is deleted by FBorder_OnCollision, so a
        /// piece that reaches the ground leaves the round.
        /// </summary>
        private Body FBorder;
        /// <summary>
        /// Piece names, indexed by the integers in the random lists and in the stage's Player1Data.
        /// Three of the fourteen entries are "tank", so a random pick is a tank 3 times in 14. The
        /// name "tank" becomes a TTankSprite; every other name becomes a sprite with the texture
        /// Objects/&lt;name&gt;.
        /// </summary>
        private string[] FCommonThings = new string[]
        {
            "box",
            "smallBox",
            "pillar",
            "oddBox1",
            "oddPillar1",
            "smallOddBox1",
            "triangle1",
            "oddBox2",
            "oddPillar2",
            "smallOddBox2",
            "triangle2",
            "tank",
            "tank",
            "tank"
        };
        /// <summary>
        /// Names that come in a 1 and a 2 variant. In player versus player, side two gets the other
        /// numbered variant of each of these that side one got.
        /// </summary>
        private string[] FSpecialThings = new string[]
        {
            "oddBox1",
            "oddPillar1",
            "smallOddBox1",
            "triangle1",
            "oddBox2",
            "oddPillar2",
            "smallOddBox2",
            "triangle2"
        };
        /// <summary>
        /// Seconds for each phase. Update and Draw time the build phase with
        /// FPlay1ConstructionTime. FFightingTime caps the fight and is also the amount by which
        /// FBeginTime is pushed back to end it early. FShowResultTime is how long the result stays
        /// up.
        /// </summary>
        private const int FPlay1ConstructionTime = 25;
        private const int FPlay2ConstructionTime = 25;
        private const int FFightingTime = 25;
        private const int FShowResultTime = 5;
        /// <summary>
        /// Every piece of both sides, whether in the tray or in the world; the vehicles are kept
        /// separately. Entries leave it only on ground contact, or when unload or restart clears
        /// it. Update, Draw and FBorder_OnCollision take its lock.
        /// </summary>
        private List<TSpriteEx> FBlocks = new List<TSpriteEx>();
        /// <summary>
        /// Pieces held by fingers during construction, keyed by touch Id. Each entry also stores
        /// the world point where its touch began, so a release near that point counts as a tap.
        /// </summary>
        private Dictionary<int, TSpritePosition> FCapturedObjs = new Dictionary<int, TSpritePosition>();
        private TGameStatus FGameStatus;
        /// <summary>
        /// Wall-clock start of the current phase. Every phase timer subtracts it from DateTime.Now.
        /// To end a phase early, or to resume after a pause, the code moves this value instead of
        /// keeping a separate counter.
        /// </summary>
        private DateTime FBeginTime;
        private TVehicle FLeftCar;
        private TVehicle FRightCar;
        /// <summary>
        /// Round wins for each side. They are static, so they carry over from one screen instance
        /// to the next. FightComplete increments them and Draw fills that many flags; nothing in
        /// this class resets them.
        /// </summary>
        public static int FPlayer1Victory;
        public static int FPlayer2Victory;
        private Texture2D FVictoryFlag;
        private Texture2D FGrayFlag;
        private Texture2D FConstruction1;
        private Texture2D FConstruction2;
        private Texture2D FAttackStart;
        private Texture2D FPlay1Win;
        private Texture2D FPlay2Win;
        private Texture2D FPlayDraw;
        /// <summary>
        /// Tray of pieces that are not yet in the world. The Construction setter refills it, and it
        /// raises OnBlockMovedOut when a piece is dragged out.
        /// </summary>
        private TBlockBox FBlockBox;
        private TDalvizaTexture2D FBackButton;
        private TSpriteEx FCapturedObj;
        /// <summary>
        /// World Y of the ground edge. Gravity is +20 on Y, so Y grows downward and smaller values
        /// are higher. CalculateResult starts its search from here, and Update treats a body below
        /// it as out of play.
        /// </summary>
        private float FGroundY;
        /// <summary>
        /// Winner plus a point made of the scanned left edge and the tower-top height. It is built
        /// by CalculateResult and read by Draw for the red line and the banner.
        /// </summary>
        private TGameResult FGameResult;
        private TGameRule FGameRule = TGameRule.ThreeForTwo;
        /// <summary>
        /// World coordinates of the screen's top-left corner (Min) and bottom-right corner (Max),
        /// taken from the camera in LoadContent. They bound the result scan, the out-of-play test,
        /// the side-two shift and the line drawn at the end.
        /// </summary>
        private Vector2 FWorldRangeMin;
        private Vector2 FWorldRangeMax;
        private SoundEffectEx FBackBtnClickSound;
        private SoundEffectEx FClipSound;
        private SoundEffectEx FRotatSound;
        private SoundEffectEx FPosuiSound;
        private SoundEffectEx FFightStart;
        private SoundEffectEx FThemeSound;
        private SoundEffectEx FPausedSound;
        private TPlayMode FPlayMode;
        /// <summary>
        /// Whole seconds of the current phase that had passed when the pause box opened. The
        /// fraction is truncated, so up to a second of progress is repeated after resuming.
        /// </summary>
        private int FLeftTimeWhenPause;
        /// <summary>
        /// While true, Update, HandleInput and Draw of this screen return at once. The message box
        /// clears it on both of its exit paths.
        /// </summary>
        private bool FIsPaused = false;
        private Random FRandom;
        /// <summary>
        /// Side-two layouts. Each string lists pieces as Objects/&lt;name&gt;:x,y,rotation
        /// separated by line breaks, and LoadFromEditor parses them.
        /// </summary>
        private List<string> FTowerSchemes = new List<string>();
        /// <summary>
        /// Raised after a finished round's result display has timed out and ExitScreen has been
        /// called, with FGameResult as the argument.
        /// </summary>
        public event TOnExitScreen OnExitScreen;
        /// <summary>
        /// How long the last CalculateResult took.
        /// </summary>
        private TimeSpan FCalculateTime;
        /// <summary>
        /// Campaign stage, set only by the stage constructor. It supplies the rule, side one's
        /// piece list and the scheme index for side two. Campaign-mode paths read it, so that mode
        /// needs the stage constructor.
        /// </summary>
        private TTowerGameStage FStage;

        public TTowerGameStage Stage
        {
            get
            {
                return FStage;
            }
        }

        /// <summary>
        /// Starts a round under the given rule; FStage stays null on this path.
        /// </summary>
        public TTowerFightScreen(TPlayMode mode, TGameRule gr)
        {
            FPlayMode = mode;
            FGameRule = gr;
            InitGames();
        }

        /// <summary>
        /// Campaign constructor; the rule comes from the stage's data.
        /// </summary>
        public TTowerFightScreen(TPlayMode mode, TTowerGameStage stage)
        {
            FPlayMode = mode;
            FStage = stage;
            FGameRule = FStage.Data.GameRule;
            InitGames();
        }

        /// <summary>
        /// Seeds FRandom from the clock's millisecond (0 to 999), fills the scheme list and sets
        /// the flag count from the rule. Every case in the switch returns, so the order of the
        /// cases has no effect.
        /// </summary>
        private void InitGames()
        {
            FRandom = new Random(DateTime.Now.Millisecond);
            InitTowerSchemes();

            switch (FGameRule)
            {
                default:
                    return;
                case TGameRule.FiveForThree:
                    FTotalFight = 3;
                    return;
                case TGameRule.SevenForFour:
                    FTotalFight = 4;
                    return;
                case TGameRule.ThreeForTwo:
                    FTotalFight = 2;
                    return;
            }
        }

        /// <summary>
        /// Loads the side-two tower layouts. Some entries have spaces at the start of their lines
        /// or begin with a line break. LoadFromEditor's regex searches for each piece instead of
        /// anchoring to line starts, so it still finds these. Positions are given in scheme space;
        /// the Fighting setup shifts side-two pieces right by FWorldRangeMax.X - 10 when they enter
        /// the world.
        /// </summary>
        private void InitTowerSchemes()
        {
            FTowerSchemes.Add("Objects/box:6.041666,0.5000003,1.57\r\nObjects/cannon2:-1.208334,7.500001,0\r\nObjects/cannon2:1.958333,2.5,0\r\nObjects/pillar:1.166666,6.083334,0\r\nObjects/box:5.166666,6.208334,3.14\r\nObjects/oddPillar1:5.208333,-3.833333,0");
            FTowerSchemes.Add("Objects/smallBox:6.166666,1.958334,1.57\r\nObjects/oddBox1:4.458333,6.583334,0\r\nObjects/cannon2:2.708333,3.791667,0\r\nObjects/cannon2:-0.708334,4.375,0\r\nObjects/smallBox:-0.5000007,6.958334,0\r\nObjects/pillar:4.083333,0.4583336,0");
            FTowerSchemes.Add("Objects/cannon2:-1.416667,6.916667,0\r\nObjects/oddPillar1:-3.166667,7.708334,0\r\nObjects/smallBox:6.833333,6.458334,1.57\r\nObjects/oddPillar2:4.166666,2.708334,4.71\r\nObjects/cannon2:2.375,4.125001,0\r\nObjects/smallBox:1.916666,6.541667,0");
            FTowerSchemes.Add("Objects/box:5.041666,6.250001,3.14\r\nObjects/smallBox:-0.833334,7.125001,0\r\nObjects/oddBox1:4.958333,0.7083337,0\r\nObjects/oddPillar1:4.958333,-2.75,6.28\r\nObjects/oddPillar2:6.875,2.958334,6.28\r\nObjects/cannon2:-1.208334,4.75,0");
            FTowerSchemes.Add("Objects/box:4.75,5.208334,1.57\r\nObjects/pillar:7.666666,5.291667,0\r\nObjects/oddPillar2:1.333333,2.791667,4.71\r\nObjects/cannon2:5.833333,-4.083333,0\r\nObjects/cannon2:-0.9166673,4.500001,0\r\nObjects/smallBox:-0.833334,7.000001,0\r\nObjects/oddBox1:5,-0.4999998,0");
            FTowerSchemes.Add("Objects/box:4.416666,-1.666667,4.71\r\nObjects/box:4.333333,5.125,1.57\r\nObjects/cannon2:-1.291667,7.541668,0\r\nObjects/oddBox2:4.333333,-5.625,0\r\nObjects/pillar:1.333333,6.166667,0");
            FTowerSchemes.Add("Objects/triangle1:3.25,4.75,3.14\r\nObjects/cannon2:-1.125001,3.208334,0\r\nObjects/box:7.125,5.208334,1.57\r\nObjects/oddBox2:0.3333327,6.541667,0\r\nObjects/cannon2:2.458333,1.541667,0\r\nObjects/cannon2:-1.791667,6.5,0\r\nObjects/oddBox2:7.166666,-0.3333331,0");
            FTowerSchemes.Add("Objects/smallBox:7.708333,6.541667,1.57\r\nObjects/pillar:-0.583334,8.000001,1.57\r\nObjects/oddBox1:6.25,-2.333333,0\r\nObjects/cannon2:-1.375001,6.541667,0\r\nObjects/cannon2:3.333333,4.75,0\r\nObjects/smallBox:4.041666,7.291667,0\r\nObjects/oddBox2:6.958333,2.083334,0");
            FTowerSchemes.Add("Objects/triangle2:1.499999,0.3750003,0\r\nObjects/cannon2:-0.0416673,7.708334,0\r\nObjects/smallBox:0.416666,4.458334,1.57\r\nObjects/oddPillar2:3.166666,-2.291667,4.71\r\nObjects/box:5.458333,6.416667,3.14\r\nObjects/oddBox1:6.333333,0.416667,1.57");
            FTowerSchemes.Add("Objects/oddPillar2:6.375,-1.541667,0\r\nObjects/cannon2:-1.083334,7.625001,0\r\nObjects/cannon2:-0.833334,5.083334,0\r\nObjects/smallOddBox1:1.374999,2.083334,1.57\r\nObjects/triangle1:2.416666,6.291667,0\r\nObjects/oddBox1:7.041666,1.958334,0\r\nObjects/oddBox2:7.791666,6.541667,0");
            FTowerSchemes.Add("Objects/oddBox1:1.416666,6.750001,3.14\r\nObjects/cannon2:1.541666,3.625,0\r\nObjects/oddPillar1:4.458333,-1.166667,1.57\r\nObjects/triangle1:6.541666,6.5,0\r\nObjects/cannon2:-0.7916673,6.916667,0\r\nObjects/oddPillar1:5.291666,2.75,1.57");
            FTowerSchemes.Add("Objects/cannon2:-1.208334,7.416667,0\r\nObjects/box:4.25,6.458334,0\r\nObjects/cannon2:1.291666,1.541667,0\r\nObjects/smallOddBox1:-0.5000007,5.625,3.925\r\nObjects/pillar:1.541666,3.25,1.57\r\nObjects/triangle2:5.208333,0.541667,0\r\nObjects/oddPillar2:6.583333,-1.625,4.71");
            FTowerSchemes.Add("Objects/smallBox:2.416666,6.791667,0\r\nObjects/cannon2:-1.583334,7.625001,0\r\nObjects/cannon2:1.624999,4.291667,0\r\nObjects/box:7.166666,-1.666667,1.57\r\nObjects/triangle1:7.083333,-5.541667,0\r\nObjects/smallBox:3.041666,1.041667,1.57\r\nObjects/box:7.125,5.25,1.57\r\nObjects/cannon2:3.125,-2.083333,0");
            FTowerSchemes.Add("Objects/smallBox:5.625,7.041667,0\r\nObjects/pillar:8.25,6.208334,0\r\nObjects/cannon2:1.541666,7.750001,0\r\nObjects/cannon2:4.541666,4.500001,0\r\nObjects/cannon2:6.666666,2.583334,0\r\nObjects/cannon2:-1.916667,7.625001,0");
            FTowerSchemes.Add("Objects/pillar:-0.7916673,-5.541667,1.57\r\nObjects/oddPillar2:3.25,7.958334,0\r\nObjects/oddBox2:0.3333327,5.208334,3.14\r\nObjects/oddBox2:0.541666,0.9583337,6.28\r\nObjects/oddBox2:-0.8750007,-3.375,3.14");
            FTowerSchemes.Add("Objects/cannon2:2.166666,2.708334,0\r\nObjects/cannon2:-1.166667,4.416667,0\r\nObjects/smallOddBox2:-1.166667,6.916667,3.14\r\nObjects/box:4.833333,6.250001,3.14\r\nObjects/cannon2:4.333333,1.625,0\r\nObjects/oddBox2:6.958333,1.791667,0\r\nObjects/oddBox2:5.583333,-2.541667,3.14");
            FTowerSchemes.Add("Objects/oddPillar1:5.5,2.833334,1.57\r\nObjects/smallOddBox2:5.25,-2.083333,4.71\r\nObjects/triangle1:7,6.5,0\r\nObjects/triangle2:3.125,6.291667,0\r\nObjects/cannon2:-1.125001,7.458334,0");
            FTowerSchemes.Add("Objects/smallBox:7.291666,6.541667,1.57\r\nObjects/smallOddBox1:7.375,3,0\r\nObjects/triangle1:-1.083334,6.416667,0\r\nObjects/triangle2:4.125,6.333334,0\r\nObjects/triangle1:0.4999994,4,3.14\r\nObjects/triangle2:3.583333,2,3.14\r\nObjects/cannon2:3.75,-1.291667,0\r\nObjects/cannon2:-0.1666673,0.5833337,0");
            FTowerSchemes.Add("Objects/oddPillar1:5.708333,1.916667,1.57\r\nObjects/smallOddBox1:2.541666,2.041667,0\r\nObjects/triangle1:6.916666,5.583334,0\r\nObjects/box:1.208333,5.583334,3.14\r\nObjects/oddPillar1:-2.250001,7.875001,0\r\nObjects/pillar:6.125,8.250001,1.57\r\nObjects/cannon2:-0.708334,2.125,0\r\nObjects/cannon2:2.833333,-0.8749998,0");
            FTowerSchemes.Add("Objects/smallBox:-0.833334,7.083334,0\r\nObjects/triangle1:3.416666,2.208334,2.355\r\nObjects/cannon2:-0.958334,4.458334,0\r\nObjects/oddBox2:5.5,6.583334,0\r\nObjects/oddPillar1:-0.6250007,1.833334,0.785");
            FTowerSchemes.Add("Objects/oddPillar1:5,2.625,1.57\r\nObjects/smallOddBox1:4.541666,-2.333333,1.57\r\nObjects/oddPillar2:-0.1666673,7.666667,0\r\nObjects/smallOddBox2:2.291666,2.375,0\r\nObjects/triangle2:7.25,7.041667,1.57\r\nObjects/smallBox:-1.541667,5.5,1.57\r\nObjects/cannon2:-1.458334,2.291667,0\r\nObjects/cannon2:-4.791667,6.541667,0");
            FTowerSchemes.Add("Objects/box:6.208333,6.250001,3.14\r\nObjects/oddBox1:-0.458334,6.166667,3.14\r\nObjects/oddPillar1:1.833333,-4.791667,1.57\r\nObjects/box:6.25,1.375,0\r\nObjects/triangle2:-0.708334,1.541667,0\r\nObjects/oddPillar1:2.791666,-1.625,1.57");
            FTowerSchemes.Add("Objects/box:6.958333,5.125,1.57\r\nObjects/smallBox:2.375,7.083334,3.14\r\nObjects/cannon2:1.916666,4.500001,0\r\nObjects/cannon2:-1.625001,7.583334,0\r\nObjects/cannon2:6.666666,0.7500003,0");
            FTowerSchemes.Add("Objects/smallBox:0.8333327,6.375,6.28\r\nObjects/cannon2:0.3333327,3.791667,0\r\nObjects/cannon2:4.375,2.125,0\r\nObjects/box:6.583333,5.541667,3.14\r\nObjects/smallOddBox2:9.041666,-7.541667,0\r\nObjects/oddPillar1:-1.500001,7.875001,0\r\nObjects/oddBox1:9,1.083334,6.28\r\nObjects/oddBox2:9.75,-3.583333,0\r\nObjects/oddPillar2:10.125,7.750001,0");
            FTowerSchemes.Add("Objects/box:5.166666,6.375,3.14\r\nObjects/smallBox:-0.6666673,7.083334,0\r\nObjects/oddBox2:1.874999,1.75,0\r\nObjects/cannon2:-0.333334,1.75,0\r\nObjects/cannon2:-1.166667,4.75,0\r\nObjects/smallOddBox2:1.958333,-1.666667,0\r\nObjects/oddPillar2:4.083333,-3.208333,4.71\r\nObjects/triangle1:6.666666,1.708334,0");
            FTowerSchemes.Add("Objects/smallBox:-2.458334,2,2.355\r\nObjects/oddBox1:1.416666,5.625,0\r\nObjects/oddPillar1:-3.000001,7.708334,0\r\nObjects/triangle1:6.708333,3.333334,0\r\nObjects/smallBox:6.833333,7.125001,0\r\nObjects/oddPillar2:1.166666,1.125,5.495");
            FTowerSchemes.Add("Objects/pillar:1.374999,6.125001,0\r\nObjects/triangle1:5.375,5.958334,4.71\r\nObjects/oddPillar2:7.708333,7.541668,0\r\nObjects/smallOddBox2:4.125,-0.08333306,0.785\r\nObjects/cannon2:1.666666,1.541667,0\r\nObjects/smallOddBox2:-1.875001,7.25,6.28\r\nObjects/cannon2:-2.458334,4.625,0\r\nObjects/oddPillar2:5.583333,2.666667,0\r\nObjects/pillar:0.291666,6.166667,0");
            FTowerSchemes.Add("Objects/oddBox1:0.0833327,6.541667,0\r\nObjects/oddPillar1:0.3749994,-1.458333,1.57\r\nObjects/triangle1:4,-2.333333,0\r\nObjects/oddPillar2:6.666666,3.041667,0\r\nObjects/smallOddBox1:6.833333,-3.958333,1.57\r\nObjects/oddPillar2:6.333333,2.793968E-07,0\r\nObjects/oddBox2:7.166666,6.5,0");
            FTowerSchemes.Add("Objects/smallBox:6.291666,-0.2916664,0\r\nObjects/pillar:3.416666,0.5000003,0\r\nObjects/oddPillar1:-1.833334,2.916667,0\r\nObjects/cannon2:6.041666,-2.541667,0\r\nObjects/box:6.458333,4.875,1.57\r\nObjects/box:0.541666,6.250001,0\r\nObjects/cannon2:-0.1250006,1.833334,0\r\nObjects/smallOddBox2:0.416666,-1.75,0.785\r\nObjects/pillar:2.375,0.4583336,0");
            FTowerSchemes.Add("Objects/box:3,5.000001,1.57\r\nObjects/triangle1:3.75,-8.625,0\r\nObjects/triangle2:7.833333,6.416667,0\r\nObjects/cannon2:-1.250001,3.166667,0\r\nObjects/oddPillar1:1.999999,-6.541667,0\r\nObjects/smallBox:-1.000001,6.458334,1.57\r\nObjects/box:3.083333,-2.166667,1.57");
            FTowerSchemes.Add("Objects/smallBox:1.874999,6.125001,0\r\nObjects/oddPillar1:-1.458334,7.583334,0\r\nObjects/cannon2:1.541666,3.583334,0\r\nObjects/triangle1:6.5,6.416667,0\r\nObjects/oddPillar2:4.083333,0.8333337,4.71");
            FTowerSchemes.Add("Objects/box:6.708333,5.041667,1.57\r\nObjects/smallBox:6.833333,-0.04166639,0\r\nObjects/pillar:6.208333,-3.875,0\r\nObjects/oddPillar1:-1.791667,7.666667,0\r\nObjects/smallOddBox1:0.3749994,6.375,0\r\nObjects/oddPillar2:2.75,1.916667,4.71\r\nObjects/pillar:7.625,-4.041667,0\r\nObjects/cannon2:0.7083327,3.791667,0");
            FTowerSchemes.Add("Objects/smallBox:4.083333,0.1250003,3.14\r\nObjects/pillar:5.708333,2.458334,1.57\r\nObjects/triangle1:7.125,6.333334,0\r\nObjects/cannon2:-0.7500007,4.583334,0\r\nObjects/smallOddBox1:5.125,-5.458333,3.14\r\nObjects/smallBox:-0.4166673,6.958334,0\r\nObjects/pillar:3.375,4.708334,2.355\r\nObjects/smallOddBox1:4.291666,-2.708333,0\r\nObjects/oddPillar1:1.458333,3.750001,0.785");
            FTowerSchemes.Add("Objects/smallBox:6.833333,2.208334,1.57\r\nObjects/oddPillar1:-0.5000007,7.625001,0\r\nObjects/triangle1:0.916666,1.833334,2.355\r\nObjects/oddBox2:1.666666,5.5,0\r\nObjects/cannon2:6.458333,-0.9583331,0\r\nObjects/smallBox:7,6.458334,1.57");
            FTowerSchemes.Add("Objects/oddPillar1:2.041666,2.708334,1.57\r\nObjects/oddBox2:5.583333,5.25,0\r\nObjects/oddPillar2:7.875,7.458334,0\r\nObjects/cannon2:-0.7500007,4.500001,0\r\nObjects/triangle2:3.041666,-2.541667,2.355\r\nObjects/smallOddBox1:-1.000001,7.25,0");
            FTowerSchemes.Add("Objects/smallBox:6.166666,7.041667,0\r\nObjects/cannon2:3.291666,3.625,0\r\nObjects/cannon2:-1.583334,7.458334,6.28\r\nObjects/cannon2:1.999999,7.541668,6.28\r\nObjects/oddPillar1:1.999999,4.541667,0\r\nObjects/cannon2:6.791666,0.6250004,0\r\nObjects/smallOddBox1:6.958333,3.25,0");
            FTowerSchemes.Add("Objects/pillar:3.833333,5.5,0\r\nObjects/oddPillar1:5.5,2.208334,1.57\r\nObjects/smallOddBox1:-0.958334,7.166667,0\r\nObjects/triangle1:6.916666,6.166667,0\r\nObjects/oddPillar2:2.208333,-0.9166664,4.71\r\nObjects/cannon2:-0.4166673,4.666667,0\r\nObjects/oddPillar2:3.75,-7,4.71\r\nObjects/oddPillar2:1.624999,3,4.71\r\nObjects/oddPillar2:2.875,-4.125,4.71");
            FTowerSchemes.Add("Objects/box:5.375,6.083334,0\r\nObjects/oddPillar1:-1.750001,2.958334,3.925\r\nObjects/cannon2:3.291666,2.583334,0\r\nObjects/cannon2:-1.166667,7.416667,0\r\nObjects/triangle1:6.916666,1.416667,0");
            FTowerSchemes.Add("Objects/box:6.625,4.708334,1.57\r\nObjects/smallBox:6.583333,-0.4583331,0\r\nObjects/oddPillar1:4.208333,-3.75,1.57\r\nObjects/oddPillar2:1.749999,2.793968E-07,4.71\r\nObjects/smallOddBox2:8.041666,-4.25,0\r\nObjects/cannon2:-2.375001,-1.083333,0\r\nObjects/oddBox2:-0.1250006,6.458334,0\r\nObjects/smallOddBox1:-1.458334,-3.833333,0.785\r\nObjects/oddBox2:-1.541667,2.125,3.14\r\nObjects/pillar:6.958333,-2.458333,1.57");
            FTowerSchemes.Add("Objects/box:6.208333,0.2083336,1.57\r\nObjects/pillar:8.208333,6.375,0\r\nObjects/oddPillar2:5.291666,-4.125,0\r\nObjects/cannon2:1.916666,2.625,0\r\nObjects/box:4.083333,6.166667,3.14\r\nObjects/cannon2:4.375,-5.166667,0\r\nObjects/cannon2:-1.500001,7.458334,0");
            FTowerSchemes.Add("Objects/oddPillar1:1.166666,4.041667,3.14\r\nObjects/oddBox2:-1.041667,6.916667,0\r\nObjects/cannon2:-2.916667,1.875,0\r\nObjects/cannon2:0.666666,2,0\r\nObjects/cannon2:4.458333,1.875,0\r\nObjects/triangle1:6.875,6.416667,0\r\nObjects/smallOddBox1:3.333333,7.291667,6.28");
            FTowerSchemes.Add("Objects/oddPillar1:9.791666,-0.4166664,3.14\r\nObjects/oddPillar2:9.416666,7.666667,0\r\nObjects/cannon2:6.916666,-4.833333,0\r\nObjects/cannon2:3.041666,6.583334,0\r\nObjects/cannon2:5.666666,-2.375,0\r\nObjects/cannon2:0.04166603,3.666667,0\r\nObjects/oddPillar1:-2.250001,7.583334,0\r\nObjects/oddPillar1:3.833333,-0.2083331,0\r\nObjects/box:7.333333,4.083334,4.71\r\nObjects/cannon2:-0.583334,6.375,0\r\nObjects/cannon2:9.458333,-2.333333,0");
            FTowerSchemes.Add("Objects/oddPillar1:1.708333,0.1250003,1.57\r\nObjects/smallOddBox1:5.75,-2.916667,1.57\r\nObjects/triangle1:6.625,1.416667,0\r\nObjects/cannon2:-0.958334,4.708334,0\r\nObjects/cannon2:3.208333,2.666667,0\r\nObjects/box:5.5,6.125001,0\r\nObjects/cannon2:-1.000001,7.458334,0");
            FTowerSchemes.Add("Objects/box:-6.357829E-07,3.875001,1.57\r\nObjects/smallBox:4.333333,2.666667,0\r\nObjects/oddBox1:4.875,6.375,0\r\nObjects/oddBox2:2.416666,-2.166667,0\r\nObjects/oddPillar2:3.416666,-0.08333306,0\r\nObjects/smallOddBox2:0.666666,-2.333333,0\r\nObjects/smallOddBox1:0.9583327,-6.416667,0\r\nObjects/oddPillar1:-3.791667,7.583334,6.28\r\nObjects/oddPillar1:-2.333334,0.5000003,1.57");
            FTowerSchemes.Add("Objects/box:3.291666,-2.75,0\r\nObjects/smallBox:-1.833334,7.083334,0\r\nObjects/triangle1:7.375,6.250001,0\r\nObjects/cannon2:-1.875001,4.541667,6.28\r\nObjects/oddBox2:3.25,6.458334,0\r\nObjects/oddBox1:2.791666,2,0");
            FTowerSchemes.Add("Objects/smallOddBox1:-1.125001,7.208334,0\r\nObjects/triangle1:2.166666,6.375,0\r\nObjects/oddPillar2:1.916666,1.958334,3.925\r\nObjects/smallOddBox2:6.708333,7.208334,0\r\nObjects/cannon2:-1.041667,4.500001,0\r\nObjects/pillar:3.291666,4,2.355");
            FTowerSchemes.Add("Objects/pillar:7.958333,8.166667,1.57\r\nObjects/oddPillar1:0.04166603,-0.7083331,1.57\r\nObjects/smallOddBox1:-1.708334,6.958334,0\r\nObjects/oddPillar2:5.75,1.833334,4.71\r\nObjects/triangle2:3.791666,6.458334,6.28\r\nObjects/triangle2:4.125,-2.916667,3.14\r\nObjects/oddPillar1:1.166666,2.625,1.57\r\nObjects/pillar:3.208333,3.541667,3.925");
            FTowerSchemes.Add("Objects/box:-0.3750007,5.25,0\r\nObjects/smallBox:4.791666,5.333334,1.57\r\nObjects/oddPillar1:-4.208334,7.625001,0\r\nObjects/oddPillar2:0.416666,-2.666667,0\r\nObjects/box:-0.2916673,0.5000003,0\r\nObjects/pillar:4.166666,8.166667,1.57\r\nObjects/oddBox1:-1.916667,-4.75,0");
            FTowerSchemes.Add("Objects/oddPillar1:-1.541667,7.750001,0\r\nObjects/triangle1:5.166666,-2.333333,2.355\r\nObjects/oddBox2:5.291666,1.916667,3.14\r\nObjects/cannon2:0.2083327,6.541667,0\r\nObjects/oddBox2:7.125,6.5,0\r\nObjects/cannon2:3.958333,6.541667,0");
            FTowerSchemes.Add("Objects/oddPillar1:1.416666,-0.5833331,0.785\r\nObjects/oddPillar2:5.375,7.583334,0\r\nObjects/cannon2:-2.000001,6.541667,5.495\r\nObjects/cannon2:2.125,6.666668,0\r\nObjects/oddPillar1:1.791666,2.583334,3.925");
            FTowerSchemes.Add("\r\nObjects/smallOddBox1:1.958333,7.208334,3.14\r\nObjects/triangle1:7.333333,5.333334,0\r\nObjects/oddPillar2:9.125,7.625001,0\r\nObjects/smallOddBox2:4.208333,3.958334,1.57\r\nObjects/cannon2:5.333333,-0.04166639,0\r\nObjects/cannon2:-1.333334,6.916667,6.28\r\nObjects/oddPillar1:3.541666,0.791667,0\r\nObjects/cannon2:0.916666,4.500001,0");
            FTowerSchemes.Add("Objects/box:0.7083327,6.333334,3.14\r\nObjects/smallBox:6.208333,0.08333362,0\r\nObjects/pillar:3.25,-1.875,3.14\r\nObjects/cannon2:-0.8750007,1.625,6.28\r\nObjects/cannon2:6.208333,-2.541667,0\r\nObjects/oddPillar2:0.0833327,3,0\r\nObjects/cannon2:-4.458334,2,6.28\r\nObjects/box:6.541666,5.083334,1.57");
            FTowerSchemes.Add("Objects/oddPillar1:-2.875001,7.750001,0\r\nObjects/smallOddBox1:11.83333,6.416667,6.28\r\nObjects/triangle1:6.291666,-1.208333,2.355\r\nObjects/triangle2:8.625,5.541667,0\r\nObjects/cannon2:2.083333,6.250001,0\r\nObjects/cannon2:-1.375001,6.541667,0\r\nObjects/triangle2:5.875,3,3.14\r\nObjects/oddPillar1:7.166666,7.750001,0");
            FTowerSchemes.Add("Objects/oddBox1:7.230684,6.503403,-0.0003512193\r\nObjects/smallOddBox2:5.623242,1.139478,0.04443422\r\nObjects/cannon2:-0.8708097,1.847489,0.09382578\r\nObjects/oddPillar2:7.654032,2.720946,6.401019\r\nObjects/oddPillar1:-2.539942,7.73316,0.005749987\r\nObjects/box:1.173227,5.409266,0.05815152");
            FTowerSchemes.Add("Objects/box:6.458333,4.875,4.71\r\n            Objects/oddPillar1:-1.750001,7.625001,0\r\n            Objects/oddBox2:7.25,-0.3749997,0\r\n            Objects/smallOddBox2:2.416666,4.25,1.57\r\n            Objects/cannon2:-0.333334,6.291667,0\r\n            Objects/oddPillar1:3.5,-2.916667,1.57");
            FTowerSchemes.Add("Objects/oddBox1:3.625,6.416667,6.28\r\n            Objects/cannon2:-0.5000007,4.708334,0\r\n            Objects/cannon2:1.791666,2.208334,0\r\n            Objects/triangle1:3.666666,-1.458333,2.355\r\n            Objects/smallOddBox1:-0.958334,7.416667,0\r\n            Objects/oddBox2:4.375,2.208334,0");
            FTowerSchemes.Add("Objects/smallBox:-0.5416673,7.083334,0\r\n            Objects/triangle1:4.208333,2.125,0\r\n            Objects/oddBox2:6.125,6.833334,0\r\n            Objects/cannon2:-0.5416673,4.375,0\r\n            Objects/smallOddBox2:0.416666,1.833334,0.785\r\n            Objects/oddPillar1:2.583333,-0.1666664,1.57");
            FTowerSchemes.Add("Objects/oddBox1:3.5,-0.2499997,0\r\n            Objects/triangle1:5.083333,6.416667,0\r\n            Objects/triangle1:3.416666,-4.708333,1.57\r\n            Objects/oddPillar1:1.291666,1.916667,0\r\n            Objects/triangle1:0.4999994,6.250001,0");
            FTowerSchemes.Add("Objects/smallBox:7.916666,3.333334,0\r\n            Objects/oddPillar1:4.833333,1.041667,0\r\n            Objects/cannon2:2.083333,7.666667,0\r\n            Objects/cannon2:-1.375001,7.500001,0\r\n            Objects/oddPillar1:6,4.791667,0\r\n            Objects/cannon2:9.25,2.793968E-07,0\r\n            Objects/smallBox:6.375,7.166667,0\r\n            Objects/cannon2:5.708333,0.1250003,0");
            FTowerSchemes.Add("Objects/smallBox:1.041666,0.8750004,0\r\n            Objects/pillar:-0.5000007,5.125,0\r\n            Objects/oddPillar1:-0.958334,7.791667,0\r\n            Objects/smallOddBox1:1.416666,-4.416667,3.14\r\n            Objects/pillar:1.208333,5.458334,3.14\r\n            Objects/smallOddBox1:0.7083327,-1.791667,0\r\n            Objects/triangle1:3.541666,5.750001,0");
            FTowerSchemes.Add("Objects/smallBox:6.375,0.666667,1.57\r\n            Objects/cannon2:-0.2916673,7.583334,0\r\n            Objects/pillar:4.458333,2.791667,0\r\n            Objects/triangle1:1.541666,5.208334,3.14\r\n            Objects/triangle2:6.875,6.166667,0\r\n            Objects/oddPillar2:3.833333,4.291667,1.57");
            FTowerSchemes.Add("Objects/box:0.291666,6.250001,3.14\r\n            Objects/smallBox:6,0.2500003,3.14\r\n            Objects/pillar:1.499999,3.083334,1.57\r\n            Objects/smallOddBox2:5.333333,-2.625,3.14\r\n            Objects/cannon2:-0.583334,1.583334,0\r\n            Objects/oddPillar1:3.583333,-3.458333,1.57\r\n            Objects/box:6.416666,5.208334,1.57");
            FTowerSchemes.Add("Objects/box:1.041666,6.208334,3.14\r\n            Objects/smallBox:7.375,6.375,1.57\r\n            Objects/triangle1:7.291666,1.625,0\r\n            Objects/oddPillar2:5.041666,2.125,4.71\r\n            Objects/cannon2:2.416666,2.833334,0\r\n            Objects/cannon2:-1.458334,2.75,0\r\n            Objects/smallOddBox1:5.916666,-3.291667,3.14");
            FTowerSchemes.Add("Objects/pillar:1.749999,5.916667,0\r\n            Objects/smallOddBox2:6.583333,4.625,3.14\r\n            Objects/cannon2:-1.291667,7.458334,0\r\n            Objects/pillar:4.291666,5.833334,0\r\n            Objects/cannon2:3,1.208334,0\r\n            Objects/smallOddBox2:7,7.208334,6.28\r\n            Objects/pillar:2.791666,2.75,1.57");
            FTowerSchemes.Add("Objects/smallBox:-0.5000007,7.166667,6.28\r\n            Objects/oddBox1:5.208333,6.291667,0\r\n            Objects/oddPillar1:0.4583327,-3.916667,1.57\r\n            Objects/oddPillar1:2.583333,2.416667,1.57\r\n            Objects/oddPillar1:1.541666,-0.7083331,1.57\r\n            Objects/smallOddBox2:-1.125001,4.208334,1.57\r\n            Objects/pillar:5.666666,3.25,1.57");
            FTowerSchemes.Add("Objects/smallBox:7.75,6.208334,6.28\r\n            Objects/smallOddBox1:11.16667,2.708334,0\r\n            Objects/triangle1:0.541666,5.375001,5.495\r\n            Objects/cannon2:11.625,0.2500003,0\r\n            Objects/cannon2:8.041666,2.708334,0\r\n            Objects/oddPillar1:5.791666,7.541668,0\r\n            Objects/oddPillar1:6.875,3.833334,0\r\n            Objects/cannon2:-0.833334,7.666667,0");
            FTowerSchemes.Add("Objects/smallBox:3.375,7.333334,0\r\n            Objects/oddBox1:8.25,-4.75,3.14\r\n            Objects/cannon2:3,4.791667,0\r\n            Objects/box:7.791666,4.958334,1.57\r\n            Objects/oddBox1:6.916666,-0.6249998,0\r\n            Objects/cannon2:-0.833334,7.666667,0");
            FTowerSchemes.Add("Objects/smallBox:3.875,2.291667,0\r\n            Objects/pillar:3.791666,0.2083336,1.57\r\n            Objects/smallOddBox1:3.75,-1.666667,0\r\n            Objects/oddBox2:5.25,6.416667,6.28\r\n            Objects/oddPillar2:-0.583334,5.041667,0.785\r\n            Objects/cannon2:-0.833334,7.666667,0");
            FTowerSchemes.Add("Objects/oddBox2:6.291666,6.041667,3.14\r\n            Objects/cannon2:2.416666,7.500001,0\r\n            Objects/smallOddBox2:7.458333,1.708334,3.14\r\n            Objects/cannon2:4.625,2.75,0\r\n            Objects/cannon2:-1.291667,7.458334,0");
            FTowerSchemes.Add("Objects/box:2.916666,5.291667,1.57\r\n            Objects/triangle1:7.875,5.958334,0\r\n            Objects/oddPillar2:3.791666,-0.8333331,2.355\r\n            Objects/oddPillar1:6.458333,1.083334,1.57\r\n            Objects/cannon2:-1.291667,7.458334,0");
            FTowerSchemes.Add("Objects/smallBox:3.458333,7.083334,0\r\n            Objects/pillar:-0.2916673,-0.4999998,0\r\n            Objects/smallOddBox1:-2.166667,2.416667,1.57\r\n            Objects/triangle1:-1.541667,6.250001,0\r\n            Objects/cannon2:2.666666,2.793968E-07,0\r\n            Objects/oddBox1:2.208333,3.458334,0\r\n            Objects/pillar:-1.375001,-1.5,0");
            FTowerSchemes.Add("Objects/smallBox:0.6249994,5.208334,1.57\r\n            Objects/pillar:6.916666,5.083334,0\r\n            Objects/oddPillar2:7.083333,7.666667,0\r\n            Objects/cannon2:-2.875001,6.541667,0\r\n            Objects/cannon2:0.8749994,1.375,0\r\n            Objects/oddPillar1:3.25,1.666667,3.925\r\n            Objects/pillar:-1.291667,8.166667,1.57\r\n            Objects/smallBox:4.208333,6.041667,6.28");
            FTowerSchemes.Add("Objects/box:6.5,4.791667,1.57\r\n            Objects/cannon2:-0.9166673,7.375,0\r\n            Objects/cannon2:6.333333,0.2500003,0\r\n            Objects/cannon2:2.125,2.708334,0\r\n            Objects/smallBox:2.5,6.375,1.57");
            FTowerSchemes.Add("Objects/oddPillar1:4.625,2.458334,0\r\n            Objects/triangle1:7.458333,7.041667,4.71\r\n            Objects/cannon2:-0.9166673,7.375,0\r\n            Objects/cannon2:9.416666,0.3750003,0\r\n            Objects/oddPillar1:7.875,1.416667,0\r\n            Objects/smallBox:2.5,6.375,1.57\r\n            Objects/pillar:9.958333,3.958334,1.57\r\n            Objects/oddPillar1:1.416666,3.375001,0");
            FTowerSchemes.Add("Objects/smallBox:5.166666,-7.875,1.57\r\n            Objects/oddPillar2:0.541666,2.625,4.71\r\n            Objects/triangle2:-0.9166673,6.166667,0\r\n            Objects/box:5.125,1.166667,0\r\n            Objects/box:5.291666,6.083334,0\r\n            Objects/box:5.166666,-3.458333,0");
            FTowerSchemes.Add("Objects/smallBox:3,1.541667,1.57\r\n            Objects/oddPillar2:4.333333,-2.416667,4.71\r\n            Objects/triangle2:7.541666,2.333334,1.57\r\n            Objects/cannon2:2.375,-1.541667,0\r\n            Objects/cannon2:-0.2916673,7.750001,0\r\n            Objects/box:5.291666,6.083334,0\r\n            Objects/cannon2:0.04166603,4.958334,0");
            FTowerSchemes.Add("Objects/oddPillar1:7.666666,7.833334,0\r\n            Objects/triangle1:8.791666,5.708334,0\r\n            Objects/smallOddBox2:4.25,-4.041667,0\r\n            Objects/triangle2:3.958333,2,4.71\r\n            Objects/oddPillar1:7.208333,0.166667,1.57\r\n            Objects/smallOddBox2:4.625,-0.9166664,0\r\n            Objects/triangle1:3.041666,5.000001,5.495\r\n            Objects/cannon2:-1.958334,7.416667,0\r\n            Objects/cannon2:1.458333,7.333334,0");
            FTowerSchemes.Add("Objects/oddPillar1:-3.208334,7.791667,6.28\r\n            Objects/smallOddBox1:7.333333,2.666667,0\r\n            Objects/triangle1:1.666666,5.583334,0\r\n            Objects/smallOddBox2:4.958333,0.166667,0\r\n            Objects/oddBox1:6.625,6.166667,3.14\r\n            Objects/smallOddBox2:3.958333,2.625,0\r\n            Objects/cannon2:-1.791667,6.666668,0\r\n            Objects/cannon2:5.291666,-7.125,0");
            FTowerSchemes.Add("Objects/oddPillar1:1.208333,2.708334,1.57\r\n            Objects/smallOddBox1:2.75,4.541667,0\r\n            Objects/triangle1:7.333333,6.375,0\r\n            Objects/smallOddBox2:3.375,7.333334,0\r\n            Objects/oddPillar1:5.875,2.708334,1.57\r\n            Objects/smallOddBox2:-0.833334,4.958334,0.785\r\n            Objects/cannon2:-1.625001,7.708334,0");
            FTowerSchemes.Add("Objects/smallBox:7.666666,6.541667,1.57\r\n            Objects/pillar:-0.208334,4.500001,3.14\r\n            Objects/oddPillar1:3.291666,0.6250004,3.925\r\n            Objects/oddBox1:3.125,6.416667,0\r\n            Objects/smallOddBox2:8.291666,2.791667,0\r\n            Objects/cannon2:-1.625001,7.708334,0");
            FTowerSchemes.Add("Objects/pillar:8.916666,3.5,1.57\r\n            Objects/smallOddBox1:1.791666,7.25,0\r\n            Objects/cannon2:8.291666,1.875,0\r\n            Objects/cannon2:-1.833334,7.541668,0\r\n            Objects/oddBox1:6.625,6.291667,0\r\n            Objects/cannon2:4.625,3.125,0\r\n            Objects/cannon2:2.25,4.791667,0");
            FTowerSchemes.Add("Objects/pillar:4.75,3.791667,0\r\n            Objects/oddPillar1:1.916666,-1.041667,3.14\r\n            Objects/oddBox2:1.791666,-4.791667,0\r\n            Objects/triangle2:6.666666,6.041667,0\r\n            Objects/cannon2:-1.833334,1.833334,0\r\n            Objects/oddBox2:-0.208334,1.708334,0\r\n            Objects/box:0.416666,6.250001,0\r\n            Objects/oddPillar1:0.1249994,-2.708333,0");
            FTowerSchemes.Add("Objects/triangle1:2.916666,4.791667,3.14\r\n            Objects/triangle2:-0.2500007,7.041667,1.57\r\n            Objects/cannon2:-1.125001,3.833334,0\r\n            Objects/box:6.5,4.958334,1.57\r\n            Objects/smallOddBox2:4.875,-4.958333,4.71\r\n            Objects/triangle1:5.75,-0.8333331,0");
            FTowerSchemes.Add("Objects/pillar:-0.333334,5.291667,2.355\r\n            Objects/triangle2:-0.708334,7.25,1.57\r\n            Objects/box:6.5,4.958334,1.57\r\n            Objects/oddPillar1:3.25,4.583334,4.71\r\n            Objects/smallOddBox2:3.75,-2.083333,4.71\r\n            Objects/triangle1:6.583333,-0.9166664,0");
            FTowerSchemes.Add("Objects/pillar:-1.791667,4.041667,1.57\r\n            Objects/oddBox1:2.958333,-1.791667,0\r\n            Objects/oddBox2:3.5,6.833334,3.14\r\n            Objects/oddBox2:3.708333,2.666667,0\r\n            Objects/oddBox1:4.583333,-6,3.14\r\n            Objects/triangle1:-1.416667,7.25,4.71\r\n            Objects/cannon2:1.458333,2.333334,0");
        }

        /// <summary>
        /// Current phase. Assigning the property, rather than writing FGameStatus, runs the entry
        /// steps below for the new phase. RestartGame writes the field directly, so the setter does
        /// not run there. Update and LoadContent drive phase changes through this setter.
        /// </summary>
        public TGameStatus GameStatus
        {
            get
            {
                return FGameStatus;
            }

            internal set
            {
                FGameStatus = value;
                switch (FGameStatus)
                {
                    default:
                        return;
                    case TGameStatus.Construction:
                        // Construction restarts the theme from the beginning and resets the build
                        // timer. The world is paused, so a piece moves only where a finger puts
                        // it.
                        FThemeSound.Stop();
                        FThemeSound.Play();
                        FBeginTime = DateTime.Now;
                        World.Enabled = false;
                        EnableDrag = true;
                        FCapturedObj = null;
                        // Every piece is first put to sleep. Each tagged piece is then woken and
                        // enabled but marked out of the world, so it lives only in the tray until
                        // it is dragged out. Every piece created in this class is tagged.
                        foreach (TSpriteEx block in FBlocks)
                        {
                            block.Body.Awake = false;
                            if (block.Tag != null)
                            {
                                block.Body.Awake = true;
                                block.Body.Enabled = true;
                                block.IsInWorld = false;
                            }
                        }
                        // The tray is rebuilt from FBlocks. In player versus player it gets both
                        // sides' pieces; otherwise it gets only the Play1 pieces, because side two
                        // comes from a scheme.
                        FBlockBox.Clear();
                        foreach (TSpriteEx sprite in FBlocks)
                        {
                            if (FPlayMode == TPlayMode.PlayerVsPlayer || ((FPlayMode == TPlayMode.Campaign || FPlayMode == TPlayMode.PlayerVsComputer) && sprite.Tag.ToString() == "Play1"))
                            {
                                FBlockBox.AddBlock(sprite);
                            }
                        }
                        break;
                    case TGameStatus.Fighting:
                        FBeginTime = DateTime.Now;
                        // In a campaign, each Play1 piece placed in the world is struck from the
                        // stage's Player1Data, so later loads of the stage offer only the pieces
                        // that were not placed. The sprite name is mapped back to its
                        // FCommonThings index, with "cannon" counted as "tank". Only the first
                        // matching entry is cleared, so duplicate pieces are used up one at a
                        // time.
                        if (FPlayMode == TPlayMode.Campaign)
                        {
                            foreach (TSpriteEx sprite in FBlocks)
                            {
                                if (sprite.Tag != null && sprite.IsInWorld && sprite.Tag.ToString() == "Play1")
                                {
                                    string objectName = sprite.Name.Replace("Objects/", string.Empty);
                                    if (objectName == "cannon")
                                    {
                                        objectName = "tank";
                                    }
                                    int objectIndex = Array.IndexOf(FCommonThings, objectName);
                                    for (int i = 0; i < FStage.Data.Player1Data.Length; i++)
                                    {
                                        if (FStage.Data.Player1Data[i] == objectIndex)
                                        {
                                            FStage.Data.Player1Data[i] = -1;
                                            break;
                                        }
                                    }
                                }
                            }
                            // Cleared entries were marked -1 and are now dropped. Example:
                            // Player1Data [0, 11, 0] with one box placed becomes [-1, 11, 0], and
                            // then [11, 0].
                            List<int> remaining = new List<int>();
                            foreach (int item in FStage.Data.Player1Data)
                            {
                                if (item != -1)
                                {
                                    remaining.Add(item);
                                }
                            }
                            FStage.Data.Player1Data = remaining.ToArray();
                        }
                        // A joint still attached to the captured piece is removed before physics
                        // starts.
                        if (FCapturedObj != null && FCapturedObj.Body.JointList != null)
                        {
                            World.RemoveJoint(FCapturedObj.Body.JointList.Joint);
                            FCapturedObj = null;
                        }
                        // Against a scheme, side two's pieces enter the world only now. Each is
                        // moved right by FWorldRangeMax.X - 10 and 0.5 up from its scheme
                        // coordinates, which puts the layout toward the right-hand side of the
                        // screen.
                        if (FPlayMode == TPlayMode.PlayerVsComputer || FPlayMode == TPlayMode.Campaign)
                        {
                            foreach (TSpriteEx sprite in FBlocks)
                            {
                                if (sprite.Tag != null && sprite.Tag.ToString() == "Play2")
                                {
                                    sprite.Body.Enabled = true;
                                    sprite.Body.Awake = true;
                                    sprite.IsInWorld = true;
                                    sprite.Body.Position += new Vector2(FWorldRangeMax.X - 10f, -0.5f);
                                }
                            }
                        }
                        // The fight timer is reset again here. This later value, taken after the
                        // setup work above, is the one in force.
                        FFightStart.Play();
                        FBeginTime = DateTime.Now;
                        EnableDrag = false;
                        FCapturedObj = null;
                        // Pieces left in the tray are disabled so they take no part in the fight;
                        // pieces in the world are woken and enabled.
                        foreach (TSpriteEx sprite in FBlocks)
                        {
                            if (sprite.IsInWorld)
                            {
                                sprite.Body.Awake = true;
                                sprite.Body.Enabled = true;
                            }
                            else
                            {
                                sprite.Body.Enabled = false;
                                sprite.Body.Awake = false;
                            }
                        }
                        // Each tank in the world starts firing. The first joint on each piece's
                        // joint list is removed; a body with several joints keeps the rest.
                        foreach (TSpriteEx sprite in FBlocks)
                        {
                            if (sprite is TTankSprite && sprite.IsInWorld)
                            {
                                (sprite as TTankSprite).StartFire();
                            }
                            if (sprite.Body.JointList != null)
                            {
                                World.RemoveJoint(sprite.Body.JointList.Joint);
                            }
                        }
                        // Both vehicles start moving. The world is enabled last, after every body
                        // has reached its final state for the fight.
                        FLeftCar.Run();
                        FRightCar.Run();
                        World.Enabled = true;
                        return;
                    // FightComplete stops all tank fire, scores the tower, adds the win to the
                    // static tally, and freezes the world and the vehicles. A draw adds to neither
                    // tally. FBeginTime then starts the result display timer.
                    case TGameStatus.FightComplete:
                        foreach (TSpriteEx sprite in FBlocks)
                        {
                            if (sprite is TTankSprite)
                            {
                                (sprite as TTankSprite).StopFire();
                            }
                        }
                        CalculateResult();
                        FClipSound.Play();
                        switch (FGameResult.VictoryPlayer)
                        {
                            case TVictoryPlayer.Player1:
                                FPlayer1Victory++;
                                break;
                            case TVictoryPlayer.Player2:
                                FPlayer2Victory++;
                                break;
                            case TVictoryPlayer.Draw:
                                break;
                        }
                        World.Enabled = false;
                        FLeftCar.Stop();
                        FRightCar.Stop();
                        FBeginTime = DateTime.Now;
                        return;
                }
            }
        }

        /// <summary>
        /// Builds side two from one stored scheme. Each regex match makes one Play2 piece:
        /// "cannon2" becomes a TTankSprite facing right to left, and any other name becomes a
        /// dynamic sprite with the texture Objects/&lt;name&gt;. The Construction setter later
        /// marks these pieces out of the world. An index outside FTowerSchemes throws.
        /// </summary>
        private void LoadFromEditor(int SchemeIndex)
        {
            string text = FTowerSchemes[SchemeIndex];
            // x and y are written as the scheme editor wrote them: whole, with a decimal point or
            // in exponent notation, such as "4", "6.333333" or "2.793968E-07". The rotation may be
            // a whole number, such as "0". Pieces without "Objects/" in front are not matched.
            Regex regex = new Regex("Objects/(?<name>[a-z,A-Z,/,0-9]+?):(?<x>\\-*\\d+(\\.\\d+)?(E[-+]?\\d+)?),(?<y>\\-*\\d+(\\.\\d+)?(E[-+]?\\d+)?),(?<r>\\-*\\d+(\\.\\d+)*)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            MatchCollection matchCollection = regex.Matches(text);
            foreach (Match match in matchCollection)
            {
                TSpriteEx sprite = null;
                string name = match.Groups["name"].Value;
                if (name == "cannon2")
                {
                    sprite = new TTankSprite(World, ScreenManager, TObjectDirection.RightToLeft, 1.2f);
                }
                else
                {
                    sprite = new TSpriteEx(World, ScreenManager, string.Format("Objects/{0}", name), string.Format("Objects/{0}", name), BodyType.Dynamic, 0.6f);
                }
                sprite.Tag = "Play2";
                // The schemes are written with a dot, whatever the phone's culture.
                sprite.Body.Position = new Vector2(Convert.ToSingle(match.Groups["x"].Value, CultureInfo.InvariantCulture), Convert.ToSingle(match.Groups["y"].Value, CultureInfo.InvariantCulture));
                // A rotation that fails to convert falls back to 0, so the piece is still placed.
                try
                {
                    sprite.Body.Rotation = Convert.ToSingle(match.Groups["r"].Value, CultureInfo.InvariantCulture);
                }
                catch
                {
                    sprite.Body.Rotation = 0f;
                }
                FBlocks.Add(sprite);
            }
        }

        private void ComputerConstructTower()
        {
        }

        /// <summary>
        /// Sort order for two pieces; a negative result puts a first. If a's texture is 243 px
        /// wide, a always goes after b. A tank goes after any non-tank wider than 170 px and before
        /// a narrower one. Otherwise the wider aspect ratio comes first: a 200×50 piece (ratio 4)
        /// sorts before a 100×100 piece (ratio 1).
        /// </summary>
        private int SpriteExCompare(TSpriteEx a, TSpriteEx b)
        {
            float ratioA = (float)((double)a.Texture.Width / a.Texture.Height);
            float ratioB = (float)((double)b.Texture.Width / b.Texture.Height);
            if (a.Texture.Width == 243)
            {
                return 1;
            }
            if (a is TTankSprite && !(b is TTankSprite))
            {
                if (b.Texture.Width > 170)
                {
                    return 1;
                }
                return -1;
            }
            else if (!(a is TTankSprite) && b is TTankSprite)
            {
                if (a.Texture.Width > 170)
                {
                    return -1;
                }
                return 1;
            }
            if (ratioA > ratioB)
            {
                return -1;
            }
            if (ratioA < ratioB)
            {
                return 1;
            }
            return 0;
        }

        private void InitAllObjects()
        {
        }

        /// <summary>
        /// Finds the highest point that any tagged piece reaches, and which side owns it. First it
        /// bounds the search. Left and right start inverted (left at the right screen edge, right
        /// at the left edge) and widen to cover each in-world piece's center, plus or minus its
        /// larger texture side. Bottom moves up to the highest piece center, and top to one extent
        /// of that piece above it. With no piece in the world, left stays past right, no probe
        /// runs, and the result is a draw.
        /// </summary>
        private void CalculateResult()
        {
            DateTime startTime = DateTime.Now;
            FGameResult = new TGameResult();
            FGameResult.Result = Vector2.Zero;
            FGameResult.VictoryPlayer = TVictoryPlayer.Draw;
            // One display pixel in sim units. It is both the probe spacing along a row and the gap
            // at which the bisection stops.
            float step = ConvertUnits.ToSimUnits(1);
            float top = FWorldRangeMin.Y - 5f;
            float bottom = FGroundY;
            float left = FWorldRangeMax.X;
            float right = FWorldRangeMin.X;
            int probeCount = 0;
            TSpriteEx otherSprite = null;
            foreach (TSpriteEx sprite in FBlocks)
            {
                if (sprite.IsInWorld)
                {
                    Texture2D texture = sprite.Texture;
                    float extent = ConvertUnits.ToSimUnits((texture.Width > texture.Height) ? texture.Width : texture.Height);
                    if (sprite.Body.Position.X - extent < left)
                    {
                        left = sprite.Body.Position.X - extent;
                    }
                    if (sprite.Body.Position.X + extent > right)
                    {
                        right = sprite.Body.Position.X + extent;
                    }
                    if (sprite.Body.Position.Y < bottom)
                    {
                        bottom = sprite.Body.Position.Y;
                        top = bottom - extent;
                    }
                }
            }
            probeCount = 0;
            TSpriteEx topSprite = null;
            otherSprite = null;
            float middle;
            Fixture fixture;
            // This is a bisection on height. Each pass scans the row at middle, one step at a
            // time. A hit on a tagged, non-bullet body means the tower reaches that row, so bottom
            // moves up to it; a miss moves top down to it. Example with a step of 0.05: top -12
            // and bottom -4 give middle -8. A hit sets bottom to -8; a miss at -10 then sets top
            // to -10, and so on until the gap is at most one step. topSprite keeps the piece from
            // the last row that hit.
            do
            {
                middle = (top + bottom) / 2f;
                fixture = null;
                for (float probeX = left; probeX < right; probeX += step)
                {
                    probeCount++;
                    fixture = World.TestPoint(new Vector2(probeX, middle));
                    if (fixture != null && !fixture.Body.IsBullet && fixture.Body.ContainerSprite != null && (fixture.Body.ContainerSprite as TSpriteEx).Tag != null)
                    {
                        topSprite = (fixture.Body.ContainerSprite as TSpriteEx);
                        break;
                    }
                    // A bullet or untagged fixture does not count as reaching the row.
                    fixture = null;
                }
                if (fixture != null)
                {
                    bottom = middle;
                }
                else
                {
                    top = middle;
                }
            }
            while (bottom - top > step);
            // No row was ever hit, so neither side has a piece above the starting bounds, and the
            // round is a draw.
            if (topSprite == null)
            {
                FGameResult.VictoryPlayer = TVictoryPlayer.Draw;
            }
            else
            {
                // Scans a row two steps below the found top (Y grows downward), looking for a
                // tagged piece of the other side. If one is that close to the top, the heights
                // count as equal and the round is a draw. Otherwise the top piece's tag names the
                // winner.
                middle = bottom + step * 2f;
                for (float probeX = left; probeX < right; probeX += step)
                {
                    probeCount++;
                    Fixture otherFixture = World.TestPoint(new Vector2(probeX, middle));
                    if (otherFixture != null && otherFixture.Body.ContainerSprite != null && (otherFixture.Body.ContainerSprite as TSpriteEx).Tag != null && (otherFixture.Body.ContainerSprite as TSpriteEx).Tag.ToString() != topSprite.Tag.ToString())
                    {
                        otherSprite = (otherFixture.Body.ContainerSprite as TSpriteEx);
                        break;
                    }
                }
                if (otherSprite != null)
                {
                    FGameResult.VictoryPlayer = TVictoryPlayer.Draw;
                }
                else if (topSprite.Tag.ToString() == "Play1")
                {
                    FGameResult.VictoryPlayer = TVictoryPlayer.Player1;
                }
                else
                {
                    FGameResult.VictoryPlayer = TVictoryPlayer.Player2;
                }
            }
            // If the height ended on the ground line or below it, the line is drawn 1 unit above
            // the left vehicle instead.
            if (bottom >= FGroundY)
            {
                bottom = FLeftCar.Position.Y - 1f;
            }
            // Result.X is the scan's left edge and Result.Y is the top height; Draw places the red
            // line and the result banner from Result.Y.
            FGameResult.Result = new Vector2(left, bottom);
            FCalculateTime = DateTime.Now - startTime;
        }

        /// <summary>
        /// Rebuilds the round in place. Sounds are released and the phase field is set without the
        /// setter, then all pieces and bodies are removed. LoadContent then recreates everything
        /// and enters Construction through the setter. The static win tallies are kept.
        /// </summary>
        public void RestartGame()
        {
            ReleaseSounds();
            FGameStatus = TGameStatus.Construction;
            FBlocks.Clear();
            foreach (Body body in World.BodyList)
            {
                World.RemoveBody(body);
            }
            base.UnloadContent();
            LoadContent();
        }

        /// <summary>
        /// Opens the pause message box over this screen. TUserPhoneState.IsChinese chooses between
        /// the Chinese images and the others. The buttons go at fixed pixel positions, and both
        /// handlers are attached before the box is added. FIsPaused then freezes this screen until
        /// the box closes.
        /// </summary>
        private void ShowPauseScreen()
        {
            // Example: a pause 12.7 s into the fight stores 12, and resuming sets FBeginTime 12 s
            // back.
            FLeftTimeWhenPause = (int)(DateTime.Now - FBeginTime).TotalSeconds;
            MessageBoxScreen msgBox = null;
            if (TUserPhoneState.IsChinese)
            {
                msgBox = new MessageBoxScreen("Images/gamepaused", "Images/returnmenu", "Images/continue");
            }
            else
            {
                msgBox = new MessageBoxScreen("Images/gamepaused2", "Images/returnmenu2", "Images/continue2");
            }
            msgBox.Button1.Position = new Vector2(73f, 184f);
            msgBox.Button2.Position = new Vector2(293f, 184f);
            msgBox.OnMsgboxBtnClicked += new TOnMsgboxBtnClicked(msgbox_OnMsgboxBtnClicked);
            msgBox.OnScreenExit += new TOnScreenExit(msgbox_OnScreenExit);
            ScreenManager.AddScreen(msgBox);
            FIsPaused = true;
            FPausedSound.Play();
        }

        /// <summary>
        /// Pauses the theme on any exit request. A focus loss opens the pause box and returns
        /// false; any other reason returns true.
        /// </summary>
        protected override bool BeforeExitScreen(TExitReason reason)
        {
            FThemeSound.Pause();
            if (reason == TExitReason.LostFocus)
            {
                ShowPauseScreen();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Clears the pause whichever way the box closes.
        /// </summary>
        private void msgbox_OnScreenExit(object sender)
        {
            FIsPaused = false;
        }

        /// <summary>
        /// Button 0 is "return to menu". Any other button resumes play and the theme that a focus
        /// loss paused, and backdates FBeginTime by the time already spent.
        /// </summary>
        private void msgbox_OnMsgboxBtnClicked(object sender, int btnindex)
        {
            if (btnindex == 0)
            {
                FThemeSound.Stop();
                ExitScreen();
                return;
            }
            FIsPaused = false;
            FThemeSound.Resume();
            FBeginTime = DateTime.Now.AddSeconds(-FLeftTimeWhenPause);
        }

        /// <summary>
        /// Builds the round. The order matters. The world ranges and the ground are set before
        /// pieces are placed against them. The sounds and the tray exist before the GameStatus
        /// setter plays the theme and fills the tray. The setter runs last, after every piece is in
        /// FBlocks.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();
            // Each background screen present gets one of five backgrounds, picked by the clock's
            // millisecond modulo 5 (0 to 4).
            foreach (TGameScreen gameScreen in ScreenManager.GetScreens())
            {
                if (gameScreen is BackgroundScreen)
                {
                    (gameScreen as BackgroundScreen).CurrBackground = DateTime.Now.Millisecond % 5;
                }
            }
            // Gravity points along +Y, so in this world a larger Y is lower. The height search,
            // the ground test and the tray drop test all rely on this.
            World.Gravity = new Vector2(0f, 20f);
            FObjectBoxPos = new Rectangle(0, 0, ScreenManager.GraphicsDevice.Viewport.Width, 80);
            FWorldRangeMin = Camera.ConvertScreenToWorld(new Vector2(0f, 0f));
            FWorldRangeMax = Camera.ConvertScreenToWorld(new Vector2(ScreenManager.GraphicsDevice.Viewport.Width, ScreenManager.GraphicsDevice.Viewport.Height));
            string suffix = "";
            if (!TUserPhoneState.IsChinese)
            {
                suffix = "2";
            }
            FConstruction1 = ScreenManager.Content.Load<Texture2D>("Images/construction1" + suffix);
            FConstruction2 = ScreenManager.Content.Load<Texture2D>("Images/construction2" + suffix);
            FAttackStart = ScreenManager.Content.Load<Texture2D>("Images/attackstart" + suffix);
            FPlay1Win = ScreenManager.Content.Load<Texture2D>("Images/play1win" + suffix);
            FPlay2Win = ScreenManager.Content.Load<Texture2D>("Images/play2win" + suffix);
            FPlayDraw = ScreenManager.Content.Load<Texture2D>("Images/playdraw" + suffix);
            FVictoryFlag = ScreenManager.Content.Load<Texture2D>("Common/red-flag");
            FGrayFlag = ScreenManager.Content.Load<Texture2D>("Common/grayflag");
            FClipSound = new SoundEffectEx("Sounds/applause.wav");
            FRotatSound = new SoundEffectEx("Sounds/space.wav");
            FPosuiSound = new SoundEffectEx("Sounds/woodbump.mp3");
            FFightStart = new SoundEffectEx("Sounds/fightstart.wav");
            FThemeSound = new SoundEffectEx("Sounds/music1.mp3");
            FBackBtnClickSound = new SoundEffectEx("Sounds/space.wav");
            FPausedSound = new SoundEffectEx("Sounds/pause.wav");
            // The ground edge runs 30 px above the bottom of the screen and reaches 1000 world
            // units past each side. A piece that falls beside the screen therefore still meets it
            // and is removed.
            Vector2 groundLeft = Camera.ConvertScreenToWorld(new Vector2(-100f, ScreenManager.GraphicsDevice.Viewport.Height - 30));
            Vector2 groundRight = Camera.ConvertScreenToWorld(new Vector2(ScreenManager.GraphicsDevice.Viewport.Width + 100, ScreenManager.GraphicsDevice.Viewport.Height - 30));
            FBorder = BodyFactory.CreateEdge(World, groundLeft - new Vector2(1000f, 0f), groundRight + new Vector2(1000f, 0f));
            FBorder.OnCollision += new OnCollisionEventHandler(FBorder_OnCollision);
            FGroundY = groundLeft.Y;
            FPlay1Pos = new Vector2(-15, -10);
            FPlay2Pos = new Vector2(15, -10);
            // Side one's pieces, as indices into FCommonThings.
            List<int> list = new List<int>();
            switch (FPlayMode)
            {
                case TPlayMode.PlayerVsComputer:
                case TPlayMode.PlayerVsPlayer:
                    {
                        int tanks = 0;
                        int extraCount = FRandom.Next(6);
                        for (int i = 0; i < 5 + extraCount; i++)
                        {
                            int objectIndex = FRandom.Next(FCommonThings.Length);
                            if (FCommonThings[objectIndex] == "tank")
                            {
                                tanks++;
                                if (tanks >= 3)
                                {
                                    objectIndex = FRandom.Next(FCommonThings.Length);
                                }
                            }
                            list.Add(objectIndex);
                        }
                        break;
                    }
                case TPlayMode.Campaign:
                    {
                        // A campaign takes the stage's remaining Player1Data as it is.
                        list.Clear();
                        foreach (int item in FStage.Data.Player1Data)
                        {
                            list.Add(item);
                        }
                        break;
                    }
            }
            int offsetX = 0;
            int offsetY = 6;
            // Lays side one's pieces in a row across the tray. Each is centered half its scaled
            // width plus 20 px past offsetX, which then grows by the scaled width plus 20 px.
            // Example: a 100 px texture at Scale 1 and SmallScale 0.5 is centered at x 45, and
            // offsetX moves from 0 to 70.
            foreach (int objectIndex in list)
            {
                TSpriteEx sprite = null;
                string name = FCommonThings[objectIndex];
                if (name == "tank")
                {
                    // Side one's tanks face left to right; side two's face right to left.
                    sprite = new TTankSprite(World, ScreenManager, TObjectDirection.LeftToRight, 1.2f);
                }
                else
                {
                    sprite = new TSpriteEx(World, ScreenManager, string.Format("Objects/{0}", name), string.Format("Objects/{0}", name), BodyType.Dynamic, 0.6f);
                }
                sprite.Tag = "Play1";
                float simUnits = ConvertUnits.ToSimUnits((FObjectBoxPos.Height - sprite.Texture.Height * sprite.SmallScale) / 2f);
                sprite.Body.Position = Camera.ConvertScreenToWorld(new Vector2(offsetX + sprite.Texture.Width * sprite.Scale * sprite.SmallScale / 2f + 20f, simUnits + FObjectBoxPos.Height / 2));
                FBlocks.Add(sprite);
                offsetX += (int)(sprite.Texture.Width * sprite.Scale * sprite.SmallScale) + 20;
            }
            offsetX = 0;
            offsetY = 6;
            // The tray is bounded by FObjectBoxPos and given FWorldRangeMax. It reports pieces
            // dragged out of it through OnBlockMovedOut.
            FBlockBox = new TBlockBox(World, ScreenManager, "Common/objectbox");
            FBlockBox.Rectangle = FObjectBoxPos;
            FBlockBox.WorldRange = FWorldRangeMax;
            FBlockBox.LoadContent();
            FBlockBox.OnBlockMovedOut += new TOnBlockMovedOut(FBlockBox_OnBlockMovedOut);
            // Side one's pieces get near-zero bounce and very high friction, and start outside the
            // world. Side two's pieces are given the same physics further down.
            foreach (TSpriteEx sprite in FBlocks)
            {
                sprite.Body.Restitution = 0.001f;
                sprite.Body.Friction = 50f;
                sprite.IsInWorld = false;
            }
            // Side two against the computer is a random scheme. In a campaign it is the stage's
            // Player2Data entry for the current stage, or a random scheme once the current stage
            // is past the end of that array.
            if (FPlayMode == TPlayMode.PlayerVsComputer)
            {
                int schemeIndex = FRandom.Next(FTowerSchemes.Count);
                LoadFromEditor(schemeIndex);
            }
            else if (FPlayMode == TPlayMode.Campaign)
            {
                int schemeIndex = 0;
                if (FStage.CurrentStage < FStage.Data.Player2Data.Length)
                {
                    schemeIndex = FStage.Data.Player2Data[FStage.CurrentStage];
                }
                else
                {
                    schemeIndex = FRandom.Next(FTowerSchemes.Count);
                }
                LoadFromEditor(schemeIndex);
            }
            else
            {
                // In player versus player, side two gets the same indices as side one. Tanks face
                // right to left, and each shape with a 1 or 2 variant is swapped to the other one,
                // so oddBox1 becomes oddBox2. These pieces are placed across the top of the screen
                // from y 6 px.
                foreach (int objectIndex in list)
                {
                    TSpriteEx sprite = null;
                    string name = FCommonThings[objectIndex];
                    if (name == "tank")
                    {
                        sprite = new TTankSprite(World, ScreenManager, TObjectDirection.RightToLeft, 1.2f);
                    }
                    else
                    {
                        if (FSpecialThings.Contains(name))
                        {
                            char c = name[name.Length - 1];
                            if (c == '1')
                            {
                                name = name.Substring(0, name.Length - 1) + "2";
                            }
                            else if (c == '2')
                            {
                                name = name.Substring(0, name.Length - 1) + "1";
                            }
                        }
                        sprite = new TSpriteEx(World, ScreenManager, string.Format("Objects/{0}", name), string.Format("Objects/{0}", name), BodyType.Dynamic, 0.6f);
                    }
                    sprite.Tag = "Play2";
                    sprite.Body.Position = Camera.ConvertScreenToWorld(new Vector2(offsetX + sprite.Texture.Width * sprite.Scale * sprite.SmallScale / 2f + 20f, offsetY + sprite.Texture.Height * sprite.Scale * sprite.SmallScale / 2f));
                    FBlocks.Add(sprite);
                    offsetX += (int)(sprite.Texture.Width * sprite.Scale * sprite.SmallScale) + 20;
                }
            }
            // The same bounce and friction now apply to every piece, side two's included.
            foreach (TSpriteEx sprite in FBlocks)
            {
                sprite.Body.Restitution = 0.001f;
                sprite.Body.Friction = 50f;
            }
            FBackButton = new TDalvizaTexture2D("backbtn");
            FBackButton.Scaled = 1f;
            FBackButton.Texture = ScreenManager.Content.Load<Texture2D>("Images/paubtn");
            // The pause button is centered horizontally, 10 px from the top. HandleInput and Draw
            // use its Position and Scaled.
            FBackButton.Position = new Vector2((ScreenManager.GraphicsDevice.Viewport.Width - FBackButton.Texture.Width) / 2, 10f);
            // Each vehicle starts 2 units above the ground at its side's X, with opposite signs on
            // the last argument. Each is tagged like its side's pieces.
            FLeftCar = new TVehicle(World, ScreenManager, TObjectDirection.LeftToRight, new Vector2(FPlay1Pos.X, groundLeft.Y - 2f), 80.5f);
            FRightCar = new TVehicle(World, ScreenManager, TObjectDirection.RightToLeft, new Vector2(FPlay2Pos.X, groundLeft.Y - 2f), -80.5f);
            FLeftCar.Tag = "Play1";
            FRightCar.Tag = "Play2";
            // The world stays disabled until Fighting. Setting GameStatus last runs the
            // Construction entry steps, which need the tray, the sounds and the pieces built
            // above.
            World.Enabled = false;
            FBeginTime = DateTime.Now;
            EnableDrag = true;
            GameStatus = TGameStatus.Construction;
        }

        /// <summary>
        /// Called by the tray when a piece is dragged out. An allowed piece (any piece in player
        /// versus player, only Play1 pieces otherwise) joins the world. Its body position is
        /// treated as screen coordinates in sim units, turned into pixels, and then turned through
        /// the camera into world coordinates. The tray then drops it.
        /// </summary>
        private void FBlockBox_OnBlockMovedOut(object sender, TSpriteEx block)
        {
            if (block.Tag == null)
            {
                return;
            }
            if (FPlayMode == TPlayMode.PlayerVsPlayer || ((FPlayMode == TPlayMode.Campaign || FPlayMode == TPlayMode.PlayerVsComputer) && block.Tag.ToString() == "Play1"))
            {
                block.IsInWorld = true;
                block.Body.Position = Camera.ConvertScreenToWorld(ConvertUnits.ToDisplayUnits(block.Body.Position));
                FBlockBox.RemoveBlock(block);
            }
        }

        /// <summary>
        /// Ground contact handler. The fixture whose sprite is tagged with a "Play" prefix is
        /// removed: a sound plays, the sprite leaves FBlocks under the lock, a tank's sound is
        /// released, the sprite link is cleared, and the body leaves the world. Fixture A is
        /// checked first, and B only when A does not qualify. The BodyList check skips a body
        /// already removed. Returning true lets the contact go ahead.
        /// </summary>
        private bool FBorder_OnCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            if (fixtureA.Body.ContainerSprite != null && (fixtureA.Body.ContainerSprite as TSpriteEx).Tag != null && (fixtureA.Body.ContainerSprite as TSpriteEx).Tag.ToString().StartsWith("Play"))
            {
                if (World.BodyList.Contains(fixtureA.Body))
                {
                    FPosuiSound.Play();
                    lock (FBlocks)
                    {
                        FBlocks.Remove(fixtureA.Body.ContainerSprite as TSpriteEx);
                    }
                    // Out of FBlocks, ReleaseSounds no longer reaches a tank's sound.
                    if (fixtureA.Body.ContainerSprite is TTankSprite)
                    {
                        (fixtureA.Body.ContainerSprite as TTankSprite).ReleaseSound();
                    }
                    // The sprite link is cleared before RemoveBody. Later calls for this body then
                    // see no tagged sprite and do nothing.
                    fixtureA.Body.ContainerSprite = null;
                    World.RemoveBody(fixtureA.Body);
                }
            }
            else if (fixtureB.Body.ContainerSprite != null && (fixtureB.Body.ContainerSprite as TSpriteEx).Tag != null && (fixtureB.Body.ContainerSprite as TSpriteEx).Tag.ToString().StartsWith("Play") && World.BodyList.Contains(fixtureB.Body))
            {
                FPosuiSound.Play();
                lock (FBlocks)
                {
                    FBlocks.Remove(fixtureB.Body.ContainerSprite as TSpriteEx);
                }
                if (fixtureB.Body.ContainerSprite is TTankSprite)
                {
                    (fixtureB.Body.ContainerSprite as TTankSprite).ReleaseSound();
                }
                fixtureB.Body.ContainerSprite = null;
                World.RemoveBody(fixtureB.Body);
            }
            return true;
        }

        /// <summary>
        /// Advances the phase timers once per frame unless paused, then updates every tank, and
        /// calls the base screen last.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            if (FIsPaused)
            {
                return;
            }
            switch (FGameStatus)
            {
                case TGameStatus.Construction:
                    {
                        TimeSpan elapsed = DateTime.Now - FBeginTime;
                        // Both players build at the same time, for the construction time.
                        if (elapsed.TotalSeconds >= FPlay1ConstructionTime)
                        {
                            GameStatus = TGameStatus.Fighting;
                        }
                        break;
                    }
                case TGameStatus.Fighting:
                    {
                        TimeSpan elapsed = DateTime.Now - FBeginTime;
                        // After 10 seconds, if both cars have about stopped and no tank is still
                        // active, the start time is pushed back the fighting time so the fight ends
                        // on this frame.
                        if (elapsed.TotalSeconds > 10.0 && Math.Abs(FLeftCar.CarBody.LinearVelocity.X) < 0.003f && Math.Abs(FRightCar.CarBody.LinearVelocity.X) < 0.003f)
                        {
                            bool hasActiveTank = false;
                            foreach (TSpriteEx sprite in FBlocks)
                            {
                                if (sprite is TTankSprite && sprite.IsInWorld && sprite.Enabled)
                                {
                                    hasActiveTank = true;
                                    break;
                                }
                            }
                            if (!hasActiveTank)
                            {
                                FBeginTime = DateTime.Now.AddSeconds(-FFightingTime);
                            }
                        }
                        // Once 5 seconds have passed, the fight also ends as soon as one side has
                        // no enabled piece left in the world. The product of the two counts is 0
                        // when either count is 0, as in 3 × 0.
                        elapsed = DateTime.Now - FBeginTime;
                        if (elapsed.TotalSeconds > 5.0)
                        {
                            int player1Count = 0;
                            int player2Count = 0;
                            foreach (TSpriteEx sprite in FBlocks)
                            {
                                if (sprite.IsInWorld && sprite.Enabled && sprite.Tag != null)
                                {
                                    if (sprite.Tag.ToString() == "Play1")
                                    {
                                        player1Count++;
                                    }
                                    else if (sprite.Tag.ToString() == "Play2")
                                    {
                                        player2Count++;
                                    }
                                }
                            }
                            if (player1Count * player2Count == 0)
                            {
                                FBeginTime = DateTime.Now.AddSeconds(-FFightingTime);
                            }
                        }
                        // A body beyond either screen side, or below the ground, stops its tank
                        // from firing; this loop does not remove the body.
                        foreach (Body body in World.BodyList)
                        {
                            if (body.Position.X < FWorldRangeMin.X || body.Position.X > FWorldRangeMax.X || body.Position.Y > FGroundY)
                            {
                                TSpriteEx sprite = body.ContainerSprite as TSpriteEx;
                                if (sprite != null && sprite.IsInWorld && sprite is TTankSprite)
                                {
                                    (sprite as TTankSprite).StopFire();
                                }
                            }
                        }
                        elapsed = DateTime.Now - FBeginTime;
                        // Once the elapsed time reaches the fighting time, whether it got there
                        // naturally or was pushed by one of the early ends above, the result is
                        // scored.
                        if (elapsed.TotalSeconds >= FFightingTime)
                        {
                            GameStatus = TGameStatus.FightComplete;
                        }
                        break;
                    }
                case TGameStatus.FightComplete:
                    {
                        // After the result has shown for its time, the screen leaves. Setting
                        // Construction runs its entry steps, so the round is reset before leaving;
                        // the theme those steps restart is stopped on the next line.
                        TimeSpan elapsed = DateTime.Now - FBeginTime;
                        if (elapsed.TotalSeconds >= FShowResultTime)
                        {
                            GameStatus = TGameStatus.Construction;
                            FThemeSound.Stop();
                            ExitScreen();
                            if (OnExitScreen != null)
                            {
                                OnExitScreen(this, FGameResult);
                            }
                        }
                        break;
                    }
            }
            // Tanks update on every unpaused frame in every phase, under the same lock that
            // FBorder_OnCollision takes when it removes pieces.
            lock (FBlocks)
            {
                foreach (TSpriteEx sprite in FBlocks)
                {
                    if (sprite is TTankSprite)
                    {
                        (sprite as TTankSprite).Update(gameTime);
                    }
                }
            }
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        /// <summary>
        /// Reads raw touches from TouchPanel each frame. During Fighting only the pause button
        /// reacts. During Construction the tray sees the touches first; then each touch can pick
        /// up, drag, drop or tap-rotate a piece in the world.
        /// </summary>
        public override void HandleInput(InputHelper input, GameTime gameTime)
        {
            input.ShowCursor = false;
            if (FIsPaused)
            {
                return;
            }
            TouchCollection touches = TouchPanel.GetState();
            if (touches.Count > 0 && FGameStatus == TGameStatus.Fighting)
            {
                // The button's hit box is its unscaled texture at Position, and only the first
                // touch is tested. A touch inside enlarges it to 1.1 for Draw, a press plays the
                // click, and a release opens the pause box.
                Rectangle backButtonRect = new Rectangle((int)FBackButton.Position.X, (int)FBackButton.Position.Y, FBackButton.Texture.Width, FBackButton.Texture.Height);
                Vector2 touchPos = AndroidScreenFix.ConvertToClient(ScreenManager, touches[0].Position);
                if (backButtonRect.Contains(touchPos))
                {
                    FBackButton.Scaled = 1.1f;
                    if (touches[0].State == TouchLocationState.Pressed)
                    {
                        FBackBtnClickSound.Play();
                    }
                    if (touches[0].State == TouchLocationState.Released)
                    {
                        ShowPauseScreen();
                        FBackButton.Scaled = 1f;
                    }
                }
                else
                {
                    FBackButton.Scaled = 1f;
                }
            }
            if (FGameStatus == TGameStatus.Construction)
            {
                FBlockBox.HandleInput(input, touches);
                // Each touch is handled by its Id, so several fingers can hold different pieces at
                // once.
                foreach (TouchLocation touchLocation in touches)
                {
                    Vector2 position = AndroidScreenFix.ConvertToClient(ScreenManager, touchLocation.Position);
                    Vector2 worldPosition = Camera.ConvertScreenToWorld(position);
                    if (touchLocation.State == TouchLocationState.Pressed)
                    {
                        TSpriteEx touchedSprite = null;
                        // The first fixture under the finger whose sprite is in the world is
                        // taken. Pieces still in the tray are skipped here, because the tray has
                        // already handled them.
                        foreach (Fixture fixture in World.TestPointAll(worldPosition))
                        {
                            if (fixture.Body.ContainerSprite != null && (fixture.Body.ContainerSprite as TSpriteEx).IsInWorld)
                            {
                                touchedSprite = (fixture.Body.ContainerSprite as TSpriteEx);
                                break;
                            }
                        }
                        // Who may grab what: in a campaign and in player versus player, any
                        // in-world piece; against the computer, only Play1 pieces.
                        if (touchedSprite != null && touchedSprite.IsInWorld && (FPlayMode == TPlayMode.Campaign || ((FPlayMode == TPlayMode.PlayerVsComputer && touchedSprite.Tag.ToString() == "Play1") || FPlayMode == TPlayMode.PlayerVsPlayer)))
                        {
                            TSpritePosition spritePosition = new TSpritePosition();
                            spritePosition.Sprite = touchedSprite;
                            spritePosition.OriginPos = worldPosition;
                            FCapturedObjs.Add(touchLocation.Id, spritePosition);
                            FRotatSound.Play();
                        }
                    }
                    else if (touchLocation.State == TouchLocationState.Moved && FCapturedObjs.ContainsKey(touchLocation.Id))
                    {
                        // A dragged piece is kept on its own side of the center line x = 0. A
                        // Play1 piece's right edge may not pass 0, and a Play2 piece's left edge
                        // may not go below 0. Example: with Size.X 2 and the finger at x 0.5, 0.5
                        // + 1 > 0, so x becomes -1.
                        if (FCapturedObjs[touchLocation.Id].Sprite.Tag != null)
                        {
                            string text = FCapturedObjs[touchLocation.Id].Sprite.Tag.ToString();
                            if (text == "Play1")
                            {
                                if (worldPosition.X + FCapturedObjs[touchLocation.Id].Sprite.Size.X / 2f > 0f)
                                {
                                    worldPosition.X = -FCapturedObjs[touchLocation.Id].Sprite.Size.X / 2f;
                                }
                            }
                            else if (text == "Play2" && worldPosition.X - FCapturedObjs[touchLocation.Id].Sprite.Size.X / 2f < 0f)
                            {
                                worldPosition.X = FCapturedObjs[touchLocation.Id].Sprite.Size.X / 2f;
                            }
                        }
                        // The body is moved straight to the finger point, with no joint and no
                        // velocity.
                        FCapturedObjs[touchLocation.Id].Sprite.Body.Position = worldPosition;
                    }
                    else
                    {
                        // A release, or any other state, ends the capture. A piece dropped higher
                        // than the tray's bottom edge (a smaller Y) goes back into the tray.
                        if (FCapturedObjs.ContainsKey(touchLocation.Id))
                        {
                            Vector2 boxBottom = Camera.ConvertScreenToWorld(new Vector2(0f, FObjectBoxPos.Bottom));
                            TSpriteEx blockSprite = FCapturedObjs[touchLocation.Id].Sprite.Body.ContainerSprite as TSpriteEx;
                            if (FCapturedObjs[touchLocation.Id].Sprite.Body.Position.Y < boxBottom.Y)
                            {
                                FBlockBox.AddBlock(blockSprite);
                            }
                            // The finger moving less than 0.5 units between press and release
                            // counts as a tap and turns the piece by one QuarterPi step. At rotation
                            // 1.57 the index rounds to 2 and the new rotation is 3 × 0.785 = 2.355.
                            // Past index 7 (about 2π) it wraps to 0.
                            if (blockSprite.IsInWorld && Vector2.Distance(worldPosition, FCapturedObjs[touchLocation.Id].OriginPos) < 0.5f)
                            {
                                int quarterTurns = (int)Math.Round(FCapturedObjs[touchLocation.Id].Sprite.Body.Rotation / QuarterPi);
                                if (quarterTurns <= 7)
                                {
                                    FCapturedObjs[touchLocation.Id].Sprite.Body.Rotation = (quarterTurns + 1) * QuarterPi;
                                }
                                else
                                {
                                    FCapturedObjs[touchLocation.Id].Sprite.Body.Rotation = 0f;
                                }
                            }
                        }
                        // The entry is removed for every touch that is neither pressed nor moved;
                        // removing a missing Id does nothing. The Id can then be captured again on
                        // its next press.
                        FCapturedObjs.Remove(touchLocation.Id);
                    }
                }
            }
            base.HandleInput(input, gameTime);
        }

        /// <summary>
        /// Releases the screen's seven sounds and the sound of every tank still in FBlocks. A tank
        /// removed on ground contact released its sound at that time.
        /// </summary>
        private void ReleaseSounds()
        {
            FBackBtnClickSound.Release();
            FClipSound.Release();
            FRotatSound.Release();
            FPosuiSound.Release();
            FFightStart.Release();
            FThemeSound.Release();
            FPausedSound.Release();
            foreach (TSpriteEx sprite in FBlocks)
            {
                if (sprite is TTankSprite)
                {
                    (sprite as TTankSprite).ReleaseSound();
                }
            }
        }

        /// <summary>
        /// Sounds are released before FBlocks is cleared, because the tank sounds are reached
        /// through that list. Then every body is removed from the world.
        /// </summary>
        public override void UnloadContent()
        {
            ReleaseSounds();
            base.UnloadContent();
            FBlocks.Clear();
            foreach (Body body in World.BodyList)
            {
                World.RemoveBody(body);
            }
        }

        /// <summary>
        /// Draws in layers, each in its own sprite batch pass. The tray goes in screen space, the
        /// pieces and vehicles through the camera view, and the result line in sim space. Phase
        /// text and banners come next, then the flag rows. Nothing is drawn while paused.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (FIsPaused)
            {
                return;
            }
            ScreenManager.SpriteBatch.Begin();
            if (FGameStatus == TGameStatus.Construction)
            {
                FBlockBox.Draw();
            }
            ScreenManager.SpriteBatch.End();
            ScreenManager.SpriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, Camera.View);
            lock (FBlocks)
            {
                foreach (TSpriteEx sprite in FBlocks)
                {
                    // During construction, only in-world pieces are drawn here, since the tray
                    // draws its own. During the fight and the result display, only in-world pieces
                    // whose body is enabled are drawn.
                    switch (FGameStatus)
                    {
                        case TGameStatus.Construction:
                            if (sprite.Tag != null && sprite.IsInWorld)
                            {
                                sprite.Draw();
                            }
                            break;
                        case TGameStatus.Fighting:
                        case TGameStatus.FightComplete:
                            if (sprite.IsInWorld && sprite.Body.Enabled)
                            {
                                sprite.Draw();
                            }
                            break;
                    }
                }
                FLeftCar.Draw();
                FRightCar.Draw();
            }
            ScreenManager.SpriteBatch.End();
            ScreenManager.LineBatch.Begin(Camera.SimProjection, Camera.SimView);
            // The red line marks the winning height across the middle 80% of the screen width. If
            // that height is above the top of the screen, the line is drawn 3 pixels' worth of sim
            // units below the top instead.
            if (FGameStatus == TGameStatus.FightComplete)
            {
                float lineY = FGameResult.Result.Y;
                if (lineY < FWorldRangeMin.Y)
                {
                    lineY = FWorldRangeMin.Y + ConvertUnits.ToSimUnits(3);
                }
                ScreenManager.LineBatch.DrawLine(new Vector2(FWorldRangeMin.X + (FWorldRangeMax.X - FWorldRangeMin.X) / 10f, lineY), new Vector2(FWorldRangeMax.X - (FWorldRangeMax.X - FWorldRangeMin.X) / 10f, lineY), Color.Red);
            }
            ScreenManager.LineBatch.End();
            ScreenManager.SpriteBatch.Begin();
            Vector2 textPos = new Vector2(30f, 55f);
            string text = "";
            switch (FGameStatus)
            {
                case TGameStatus.Construction:
                    {
                        if (FPlayMode == TPlayMode.Campaign)
                        {
                            Vector2 position = new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2 - 40, ScreenManager.GraphicsDevice.Viewport.Height - 40);
                            ScreenManager.SpriteBatch.DrawString(ScreenManager.Fonts.VersionFont, "Stage " + FStage.Name, position, Color.FloralWhite);
                        }
                        // Remaining build seconds, the construction time minus the whole seconds
                        // elapsed.
                        text = string.Format("{0}", FPlay1ConstructionTime - (int)(DateTime.Now - FBeginTime).TotalSeconds);
                        // The construction banner is centered under the tray and half transparent.
                        // The countdown is drawn 95 px right of and 2 px below the banner's
                        // corner. After 7.8 s it reads 25 - 7 = 18, and it reaches 0 as the phase
                        // ends.
                        textPos = new Vector2((ScreenManager.GraphicsDevice.Viewport.Width - FConstruction1.Width) / 2f, FObjectBoxPos.Height + 15);
                        ScreenManager.SpriteBatch.Draw(FConstruction1, textPos, Color.FromNonPremultiplied(255, 255, 255, 150));
                        textPos += new Vector2(95f, 2f);
                        ScreenManager.SpriteBatch.DrawString(ScreenManager.Fonts.QuartzFont, text, textPos, Color.White);
                        // The hint text is in English only; player versus player adds an extra
                        // line.
                        string hint = "You can drag and move the objects to build your tower.\r\nTap the object to rotate it.";
                        if (FPlayMode == TPlayMode.PlayerVsPlayer)
                        {
                            hint += "\r\nTwo players can build their each tower at same time.";
                        }
                        ScreenManager.SpriteBatch.DrawString(ScreenManager.Fonts.VersionFont, hint, new Vector2(200f, 200f), Color.White);
                        break;
                    }
                case TGameStatus.Fighting:
                    // The pause button is drawn scaled about its center, by shifting Position back
                    // by half the extra size. A 60×40 texture at 1.1 moves up and left by (3, 2).
                    // It is tinted while enlarged.
                    ScreenManager.SpriteBatch.Draw(FBackButton.Texture, FBackButton.Position - (FBackButton.Scaled - 1f) * new Vector2(FBackButton.Texture.Width, FBackButton.Texture.Height) * 0.5f, null, (FBackButton.Scaled == 1f) ? Color.White : Color.FromNonPremultiplied(100, 255, 180, 255), 0f, new Vector2(0f, 0f), FBackButton.Scaled, SpriteEffects.None, 0f);
                    // The attack banner shows for the first 3 seconds of the fight.
                    if ((DateTime.Now - FBeginTime).TotalSeconds < 3.0)
                    {
                        textPos = new Vector2((ScreenManager.GraphicsDevice.Viewport.Width - FAttackStart.Width) / 2, 70f);
                        ScreenManager.SpriteBatch.Draw(FAttackStart, textPos, Color.FromNonPremultiplied(255, 255, 255, 150));
                    }
                    break;
                case TGameStatus.FightComplete:
                    {
                        // The banner sits 20 px above the result line, or at y 20 if it would
                        // otherwise go above the screen. All three banners are placed using
                        // FPlay1Win's size.
                        Vector2 resultPos = Camera.ConvertWorldToScreen(FGameResult.Result);
                        Vector2 bannerPos;
                        if (resultPos.Y - FPlay1Win.Height - 20f < 0f)
                        {
                            bannerPos = new Vector2((ScreenManager.GraphicsDevice.Viewport.Width - FPlay1Win.Width) / 2, 20f);
                        }
                        else
                        {
                            bannerPos = new Vector2((ScreenManager.GraphicsDevice.Viewport.Width - FPlay1Win.Width) / 2, resultPos.Y - FPlay1Win.Height - 20f);
                        }
                        switch (FGameResult.VictoryPlayer)
                        {
                            case TVictoryPlayer.Player1:
                                ScreenManager.SpriteBatch.Draw(FPlay1Win, bannerPos, Color.FromNonPremultiplied(255, 255, 255, 150));
                                break;
                            case TVictoryPlayer.Player2:
                                ScreenManager.SpriteBatch.Draw(FPlay2Win, bannerPos, Color.FromNonPremultiplied(255, 255, 255, 150));
                                break;
                            case TVictoryPlayer.Draw:
                                ScreenManager.SpriteBatch.Draw(FPlayDraw, bannerPos, Color.FromNonPremultiplied(255, 255, 255, 150));
                                break;
                        }
                        break;
                    }
            }
            ScreenManager.SpriteBatch.End();
            ScreenManager.SpriteBatch.Begin();
            Vector2 flagPos = new Vector2(10f, 10f);
            // During construction the flags sit just below the tray; otherwise they sit 10 px from
            // the top.
            if (FGameStatus == TGameStatus.Construction)
            {
                flagPos.Y = FObjectBoxPos.Height + 15;
            }
            // Each side shows FTotalFight flags: red for each win so far, gray for the rest. Wins
            // beyond FTotalFight add no flags. Side one's row starts 10 px from the left and steps
            // by the flag width plus 5 px.
            for (int i = 0; i < FTotalFight; i++)
            {
                if (i < FPlayer1Victory)
                {
                    ScreenManager.SpriteBatch.Draw(FVictoryFlag, flagPos, Color.White);
                }
                else
                {
                    ScreenManager.SpriteBatch.Draw(FGrayFlag, flagPos, Color.White);
                }
                flagPos += new Vector2(FVictoryFlag.Width + 5, 0f);
            }
            // Side two's row is right-aligned with a 10 px margin. Example: FTotalFight 2 and a 30
            // px flag start the row at width - 2 × 35 - 10, that is width - 80.
            flagPos = new Vector2(ScreenManager.GraphicsDevice.Viewport.Width - FTotalFight * (FVictoryFlag.Width + 5) - 10, flagPos.Y);
            for (int i = 0; i < FTotalFight; i++)
            {
                if (i < FPlayer2Victory)
                {
                    ScreenManager.SpriteBatch.Draw(FVictoryFlag, flagPos, Color.White);
                }
                else
                {
                    ScreenManager.SpriteBatch.Draw(FGrayFlag, flagPos, Color.White);
                }
                flagPos += new Vector2(FVictoryFlag.Width + 5, 0f);
            }
            ScreenManager.SpriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
