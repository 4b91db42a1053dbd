/*
 * Runs a two-player arena game on the XNA Game loop, with all of its state held in fields of one
 * class. For the first 255 updates only a white fade-in and a sound load happen. After that, each
 * Update turns the keyboard and two gamepads into direction flags and moves a red and a blue body.
 * The larger body's expanding pulse pulls in and drains the smaller one, and two spinning pickups
 * feed or shrink whichever pulse touches them. A round ends when either body's size reaches zero,
 * and PROC_RESET restores the layout for the next one. Draw mostly reads the rectangles, alphas
 * and flags that Update leaves behind, though it advances the logo and prompt animations itself.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace GRAVITYWAR_PC
{
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Stretched over rectangles as a solid fill, both for the T key hitboxes and for the
        /// full-screen fade overlay drawn last in Draw.
        /// </summary>
        Texture2D WhitePoint;
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        /// <summary>
        /// These sizes set the back buffer, the spawn ranges, the movement bounds and most layout
        /// positions. Instance field initializers below read them, which works because static
        /// fields are initialized before any instance initializer runs.
        /// </summary>
        private static int SCREEN_WIDTH = 1920;
        private static int SCREEN_HEIGHT = 1080;
        /// <summary>
        /// Each flag is rewritten on every update after the fade. The arrow flags steer the right
        /// body and also take gamepad two, while the W, A, S and D flags steer the left body and
        /// take gamepad one.
        /// </summary>
        bool IS_PRESS_KEY_LEFT = false;
        bool IS_PRESS_KEY_RIGH = false;
        bool IS_PRESS_KEY_UP = false;
        bool IS_PRESS_KEY_DOWN = false;
        bool IS_PRESS_KEY_D = false;
        bool IS_PRESS_KEY_A = false;
        bool IS_PRESS_KEY_W = false;
        bool IS_PRESS_KEY_S = false;
        bool IS_PRESS_KEY_TAB = false;
        bool IS_PRESS_KEY_BACK = false;
        Texture2D P1_RED;
        Texture2D P2_BLUE;
        /// <summary>
        /// Shared alpha for both body sprites and both pickup sprites. While a round runs unpaused
        /// it climbs and falls in steps of 5 between 100 and 255, with INDY_INC holding the current
        /// direction.
        /// </summary>
        byte INDY_APLHA = 0;
        bool INDY_INC = false;
        Texture2D IGDAPY;
        Texture2D GGJ17;
        Texture2D GRAVITY;
        Texture2D WARS;
        Texture2D RED_WINS;
        Texture2D BLUE_WINS;
        Texture2D CREDITS;
        /// <summary>
        /// Advanced inside Draw rather than Update, so it moves once per drawn frame and only while
        /// no round is running.
        /// </summary>
        byte LOGO_COLOR_ALPHA_1 = 0;
        byte LOGO_COLOR_ALPHA_2 = 0;
        bool LOGO_COLOR_ALPHA_ADV = false;
        bool PRESS_START = false;
        /// <summary>
        /// Tint for the background, the title images and the IGDAPY image. Update swings it between
        /// 230 and 255, one step every fifth update, with MAP_MAIN_APLHA_DIV as the step counter
        /// and MAP_MAIN_INC as the direction.
        /// </summary>
        byte MAP_MAIN_APLHA = 255;
        byte MAP_MAIN_APLHA_DIV = 0;
        bool MAP_MAIN_INC = false;
        /// <summary>
        /// Counts down once from 255 to 0 and is not raised again anywhere in this class. Gameplay,
        /// input and effect playback all wait until it reaches 0, and the same value drives the
        /// white overlay that fades out in Draw.
        /// </summary>
        byte FADE_OFF_ALPHA = 255;
        Texture2D MAP_MAIN;
        Texture2D MAP_MAIN_FRONT;
        bool GAME_IS_RUN = false;
        bool GAME_IS_PAUSE = false;
        /// <summary>
        /// Static, yet changed at run time: bodies drain it by one per overlapping update, and the
        /// drawn rectangle and pivot shrink with it. When it runs out it returns to 200 at a new
        /// position.
        /// </summary>
        private static int NEUTRON_DIM = 200;
        Texture2D NEUTRON;
        /// <summary>
        /// Random.Next excludes its upper bound, so with the start size of 200 the centre X falls
        /// in 100 to 1719 and the centre Y in 100 to 879.
        /// </summary>
        int NEUTRON_X = Game1.GET_POS_RANDOM.Next(100, SCREEN_WIDTH - NEUTRON_DIM);
        int NEUTRON_Y = Game1.GET_POS_RANDOM.Next(100, SCREEN_HEIGHT - NEUTRON_DIM);
        Rectangle NEUTRON_RECT_DRAW;
        private static int ANTIMATERIA_DIM = 200;
        Texture2D ANTIMATERIA;
        int ANTIMATERIA_X = Game1.GET_POS_RANDOM.Next(100, SCREEN_WIDTH - ANTIMATERIA_DIM);
        int ANTIMATERIA_Y = Game1.GET_POS_RANDOM.Next(100, SCREEN_HEIGHT - ANTIMATERIA_DIM);
        Rectangle ANTIMATERIA_RECT_DRAW;
        /// <summary>
        /// One generator shared by all spawn positions. Being static, it exists before the instance
        /// initializers above call it.
        /// </summary>
        private static Random GET_POS_RANDOM = new Random();
        /// <summary>
        /// Rotation in radians shared by both pickups; the antimatter is drawn with its negative.
        /// </summary>
        float STAR_ANGLE = 0f;
        /// <summary>
        /// Rises by 1 to 500 and falls back to 0, one step per running update, and is added to the
        /// pivot passed when drawing the pickups.
        /// </summary>
        int STAR_TO_TURN = 0;
        bool STAR_TURN_INC = false;
        Rectangle PLAYER_LEFT_RECT_DRAW;
        Rectangle PLAYER_RIGH_RECT_DRAW;
        Rectangle PLAYER_LEFT_RECT_WAVE;
        Rectangle PLAYER_RIGH_RECT_WAVE;
        /// <summary>
        /// Largest size a body can grow to. It also sets the size at which antimatter respawns and
        /// the top of the speed formula, where a body of size 600 gets a speed cap of 0.
        /// </summary>
        private static int PLAYERS_DIM_TOPE = 600;
        private static int PLAYER_LEFT_DIM = 100;
        private static int PLAYER_LEFT_WAVE_DIM = 100;
        /// <summary>
        /// Opacity of each body's expanding pulse. It drops in steps of 15, and 255 is a multiple
        /// of 15, so the byte lands exactly on 0 and the pulse restarts rather than wrapping.
        /// </summary>
        byte PLAYER_LEFT_WAVE_ALPHA = 255;
        private static int PLAYER_RIGHT_DIM = 100;
        private static int PLAYER_RIGHT_WAVE_DIM = 100;
        byte PLAYER_RIGHT_WAVE_ALPHA = 255;
        /// <summary>
        /// One pull speed shared by both directions of attraction. It falls by 1 every running
        /// update and climbs while a larger body's pulse holds a smaller one.
        /// </summary>
        byte PLAYERS_VEL_ATRACTION = 0;
        bool PLAYER_LEFT_LIVE = true;
        bool PLAYER_RIGHT_LIVE = true;
        int PLAYER_LEFT_X = 100;
        int PLAYER_LEFT_Y = Game1.SCREEN_HEIGHT / 2 - 50;
        /// <summary>
        /// With the start size of 100 this is 1920 − 50 − 50 = 1820, and both Y values are 1080 / 2
        /// − 50 = 490.
        /// </summary>
        int PLAYER_RIGH_X = Game1.SCREEN_WIDTH - PLAYER_RIGHT_DIM / 2 - 50;
        int PLAYER_RIGH_Y = Game1.SCREEN_HEIGHT / 2 - 50;
        byte PLAYER_LEFT_ANGLE = 3; // {1 (Down), 2 (Up_D), 3 (D), 4 (WD), 5 (W), 6 (WA), 7 (A), 8 (DA)}
        byte PLAYER_RIGH_ANGLE = 7;
        /// <summary>
        /// Pixels moved per update on each axis of the current heading. The matching _DIV counter
        /// lets the speed change only on every second update.
        /// </summary>
        byte PLAYER_LEFT_VEL = 0;
        byte PLAYER_LEFT_VEL_DIV = 0;
        byte PLAYER_RIGH_VEL = 0;
        byte PLAYER_RIGH_VEL_DIV = 0;
        int CentroX = 0;
        int CentroY = 0;
        int ReSize = 0;
        SpriteFont SUBTITLE;
        SpriteFont TITLE;
        SpriteFont Font1;
        SpriteFont CourierNew;
        bool Is_Music_Volumen_Mute = false;
        bool Is_Effect_Volumen_Mute = false;
        /// <summary>
        /// Keeps its value between presses of M, so whether a press mutes or unmutes depends on
        /// where the count last stopped.
        /// </summary>
        byte SHIFT_MUTE_COUNTER = 0;
        SoundEffect se_crash_bone01;
        /// <summary>
        /// Lockout for the crash effect: once it has played, further requests are dropped until the
        /// counter reaches se_crash_bone01_CntMax. The winner sound below works the same way with a
        /// limit of 60.
        /// </summary>
        byte se_crash_bone01_Counter = 0;
        byte se_crash_bone01_CntMax = 20;
        bool se_crash_bone01_PLAY_Begin = false;
        bool se_crash_bone01_Is_Playing = false;
        SoundEffect SOUND_WINNER;
        byte SOUND_WINNER_Counter = 0;
        byte SOUND_WINNER_CntMax = 60;
        bool SOUND_WINNER_PLAY_Begin = false;
        bool SOUND_WINNER_Is_Playing = false;
        Song SoundTrack;
        /// <summary>
        /// Starts between the steps Func_ValueVolumeChange knows, so Initialize snaps it to 0.5
        /// before LoadContent hands it to MediaPlayer.
        /// </summary>
        float SOUND_TRACK_GGJ17_Volume = 0.06f;
        float All_Effect_Volume = 1f;
        /// <summary>
        /// Rebuilt in every Draw as the music volume times ten, cut to a byte, and fed to
        /// Proc_ValueVolumen.
        /// </summary>
        byte ValueVolumen = 5;
        /// <summary>
        /// Throttle for the minus and plus keys. Once it passes 10, a pressed key changes the
        /// volume and sets it back to 0, so holding a key steps the volume at most once every
        /// twelve updates.
        /// </summary>
        byte ValVolCounter = 0;
        /// <summary>
        /// Null until the first Draw, which calls Proc_ValueVolumen before drawing it.
        /// </summary>
        String sPercetVolumen;

        public Game1()
            : base()
        {
            // Requests a 1920 by 1080 back buffer; the layout code assumes these sizes through
            // SCREEN_WIDTH and SCREEN_HEIGHT.
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            graphics.PreferredBackBufferWidth = Game1.SCREEN_WIDTH;
            graphics.PreferredBackBufferHeight = Game1.SCREEN_HEIGHT;
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // Must run before base.Initialize, which calls LoadContent, so that LoadContent gives
            // MediaPlayer the snapped volume of 0.5 rather than 0.06.
            SOUND_TRACK_GGJ17_Volume = Func_ValueVolumeChange(SOUND_TRACK_GGJ17_Volume, false);
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // Textures and fonts load here. The song and both effects load later in Update, when
            // the fade reaches 50.
            WhitePoint = Content.Load<Texture2D>("WhitePoint");
            P1_RED = Content.Load<Texture2D>(@"GRAPHICS\INDYCATOR\ROJO");
            P2_BLUE = Content.Load<Texture2D>(@"GRAPHICS\INDYCATOR\AZUL");
            NEUTRON = Content.Load<Texture2D>(@"GRAPHICS\INDYCATOR\NEUTRON");
            ANTIMATERIA = Content.Load<Texture2D>(@"GRAPHICS\INDYCATOR\ANTIMATERIA");
            MAP_MAIN = Content.Load<Texture2D>(@"GRAPHICS\MAP_MAIN");
            MAP_MAIN_FRONT = Content.Load<Texture2D>(@"GRAPHICS\MAP_MAIN_FRONT");
            IGDAPY = Content.Load<Texture2D>(@"GRAPHICS\IGDAPY");
            GGJ17 = Content.Load<Texture2D>(@"GRAPHICS\GGJ17");
            GRAVITY = Content.Load<Texture2D>(@"GRAPHICS\GRAVITY");
            WARS = Content.Load<Texture2D>(@"GRAPHICS\WARS");
            RED_WINS = Content.Load<Texture2D>(@"GRAPHICS\RED_WINS");
            BLUE_WINS = Content.Load<Texture2D>(@"GRAPHICS\BLUE_WINS");
            CREDITS = Content.Load<Texture2D>(@"GRAPHICS\CREDITS");
            // Makes the soundtrack loop. The volume set here stays until the minus or plus keys
            // change it.
            MediaPlayer.IsRepeating = true;
            MediaPlayer.Volume = SOUND_TRACK_GGJ17_Volume; // 0.0f a 1.0f
            Font1 = Content.Load<SpriteFont>("SpriteFont1");
            TITLE = Content.Load<SpriteFont>("TITLE");
            SUBTITLE = Content.Load<SpriteFont>("SUBTITLE");
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            //FIRST UPDATE:
            if (FADE_OFF_ALPHA == 50)
            {
                // FADE_OFF_ALPHA passes 50 only once, so the audio loads exactly once, well before
                // the count reaches 0 and the code that plays it can run.
                SoundTrack = Content.Load<Song>("SOUND/SOUND_TRACK_GGJ17");
                se_crash_bone01 = Content.Load<SoundEffect>("SOUND/COLLITION");
                SOUND_WINNER = Content.Load<SoundEffect>("SOUND/SOUND_WINNER");
            }

            // While the fade runs, no input, game logic or effect playback happens; only the
            // volume keys further down are live.
            if (FADE_OFF_ALPHA > 0)
            {
                FADE_OFF_ALPHA -= 1;
            }
            else
            {
                // A request raised by the game logic in one update is played here at the start of
                // the next, unless the lockout is running, in which case the else clears it and it
                // never plays.
                if (se_crash_bone01_PLAY_Begin && !se_crash_bone01_Is_Playing)
                { 
                    se_crash_bone01.Play(All_Effect_Volume, 0f, 0f);
                    se_crash_bone01_Is_Playing = true;
                    se_crash_bone01_PLAY_Begin = false;
                    se_crash_bone01_Counter = 0;
                }
                else
                    se_crash_bone01_PLAY_Begin = false;
                
                if (SOUND_WINNER_PLAY_Begin && !SOUND_WINNER_Is_Playing)
                {
                    SOUND_WINNER.Play(All_Effect_Volume, 0f, 0f);
                    SOUND_WINNER_Is_Playing = true;
                    SOUND_WINNER_PLAY_Begin = false;
                    SOUND_WINNER_Counter = 0;
                }
                else
                    SOUND_WINNER_PLAY_Begin = false;
                
                // The counter is 0 on the update that plays and rises by one per update, so crash
                // requests made in the following 20 updates are dropped. For the winner sound,
                // with its limit of 60, requests in the following 60 updates are dropped.
                if (se_crash_bone01_Is_Playing)
                {
                    if (se_crash_bone01_Counter < se_crash_bone01_CntMax)
                        se_crash_bone01_Counter++;
                    else
                        se_crash_bone01_Is_Playing = false;
                }

                if (SOUND_WINNER_Is_Playing)
                {
                    if (SOUND_WINNER_Counter < SOUND_WINNER_CntMax)
                        SOUND_WINNER_Counter++;
                    else
                        SOUND_WINNER_Is_Playing = false;
                }

                // Holding M runs SHIFT_MUTE_COUNTER from 0 to 20 and back to 0. At counts 0 to 9
                // it unmutes and resumes the music; at counts 10 to 20 it mutes and pauses it.
                // From a count of 0, M must be held for ten updates before the game mutes, and
                // holding it longer keeps toggling about every ten updates.
                if (Keyboard.GetState().IsKeyDown(Keys.M))
                {
                    byte SHIFT_MUTE_VAL = 20;
                    if (SHIFT_MUTE_COUNTER < SHIFT_MUTE_VAL)
                        SHIFT_MUTE_COUNTER++;
                    else
                        SHIFT_MUTE_COUNTER = 0;

                    if (SHIFT_MUTE_COUNTER < SHIFT_MUTE_VAL / 2)
                    {
                        Is_Effect_Volumen_Mute = false;
                        Is_Music_Volumen_Mute = false;
                        MediaPlayer.Resume();
                    }
                    else
                    {
                        // The mute flags only block new effect requests and the music start of a
                        // new round or a reset. An effect already started is not cut off.
                        Is_Effect_Volumen_Mute = true;
                        Is_Music_Volumen_Mute = true;
                        MediaPlayer.Pause();
                    }


                }                 

                //***************************************************************
                // MAP_MAIN_APLHA***
                if (MAP_MAIN_APLHA_DIV > 3)
                {
                    // This direction check runs only when MAP_MAIN_APLHA_DIV has counted past 3,
                    // which happens on every fifth update, so one full swing from 255 down to 230
                    // and back takes roughly 260 updates.
                    if (MAP_MAIN_INC)
                    {
                        if (MAP_MAIN_APLHA < 255)
                            MAP_MAIN_APLHA += 1;
                        else
                            MAP_MAIN_INC = false;
                    }
                    else
                    {
                        if (MAP_MAIN_APLHA > 230)
                            MAP_MAIN_APLHA -= 1;
                        else
                            MAP_MAIN_INC = true;
                    }
                    MAP_MAIN_APLHA_DIV = 0;
                }
                else
                    MAP_MAIN_APLHA_DIV++;
                //**************************

                if (Keyboard.GetState().IsKeyDown(Keys.A) || GamePad.GetState(PlayerIndex.One).DPad.Left == ButtonState.Pressed || GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.X == -1f || GamePad.GetState(PlayerIndex.One).ThumbSticks.Right.X == -1f)
                    IS_PRESS_KEY_A = true;
                else
                    IS_PRESS_KEY_A = false;

                // As with the A check above, each direction flag is true when the key is held, the
                // pad's DPad points that way, or either thumbstick sits at exactly full deflection
                // on that axis. A partly tilted stick sets nothing.
                if (Keyboard.GetState().IsKeyDown(Keys.D) || GamePad.GetState(PlayerIndex.One).DPad.Right == ButtonState.Pressed || GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.X == 1f || GamePad.GetState(PlayerIndex.One).ThumbSticks.Right.X == 1f)
                    IS_PRESS_KEY_D = true;
                else
                    IS_PRESS_KEY_D = false;

                if (Keyboard.GetState().IsKeyDown(Keys.W) || GamePad.GetState(PlayerIndex.One).DPad.Up == ButtonState.Pressed || GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.Y == 1f || GamePad.GetState(PlayerIndex.One).ThumbSticks.Right.Y == 1f)
                    IS_PRESS_KEY_W = true;
                else
                    IS_PRESS_KEY_W = false;

                if (Keyboard.GetState().IsKeyDown(Keys.S) || GamePad.GetState(PlayerIndex.One).DPad.Down == ButtonState.Pressed || GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.Y == -1f || GamePad.GetState(PlayerIndex.One).ThumbSticks.Right.Y == -1f)
                    IS_PRESS_KEY_S = true;
                else
                    IS_PRESS_KEY_S = false;
                
                if (Keyboard.GetState().IsKeyDown(Keys.Tab) || GamePad.GetState(PlayerIndex.One).Buttons.A == ButtonState.Pressed) IS_PRESS_KEY_TAB = true; else IS_PRESS_KEY_TAB = false;

                // These four checks read gamepad two, so the second pad drives the same flags as
                // the arrow keys.
                if (Keyboard.GetState().IsKeyDown(Keys.Left) || GamePad.GetState(PlayerIndex.Two).DPad.Left == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Two).ThumbSticks.Left.X == -1f || GamePad.GetState(PlayerIndex.Two).ThumbSticks.Right.X == -1f)
                    IS_PRESS_KEY_LEFT = true;
                else
                    IS_PRESS_KEY_LEFT = false;

                if (Keyboard.GetState().IsKeyDown(Keys.Right) || GamePad.GetState(PlayerIndex.Two).DPad.Right == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Two).ThumbSticks.Left.X == 1f || GamePad.GetState(PlayerIndex.Two).ThumbSticks.Right.X == 1f)
                    IS_PRESS_KEY_RIGH = true;
                else
                    IS_PRESS_KEY_RIGH = false;

                if (Keyboard.GetState().IsKeyDown(Keys.Up) || GamePad.GetState(PlayerIndex.Two).DPad.Up == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Two).ThumbSticks.Left.Y == 1f || GamePad.GetState(PlayerIndex.Two).ThumbSticks.Right.Y == 1f)
                    IS_PRESS_KEY_UP = true;
                else
                    IS_PRESS_KEY_UP = false;

                if (Keyboard.GetState().IsKeyDown(Keys.Down) || GamePad.GetState(PlayerIndex.Two).DPad.Down == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Two).ThumbSticks.Left.Y == -1f || GamePad.GetState(PlayerIndex.Two).ThumbSticks.Right.Y == -1f)
                    IS_PRESS_KEY_DOWN = true;
                else
                    IS_PRESS_KEY_DOWN = false;

                if (Keyboard.GetState().IsKeyDown(Keys.Back) || GamePad.GetState(PlayerIndex.Two).Buttons.A == ButtonState.Pressed) IS_PRESS_KEY_BACK = true; else IS_PRESS_KEY_BACK = false;
                
                //***************************************

                if (Keyboard.GetState().IsKeyDown(Keys.R) || Keyboard.GetState().IsKeyDown(Keys.Escape)) PROC_RESET();
                // Start also begins a round in the not-running branch further down. After a win,
                // this update first resets, which sets both live flags again; that branch then
                // sees Start still held and starts the new round, so one press does both. Enter
                // only starts a round, so after a win it does nothing until R, Escape or Start
                // resets.
                if (GamePad.GetState(PlayerIndex.One).Buttons.Start == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Two).Buttons.Start == ButtonState.Pressed) PROC_RESET();
       
                //************************************
                if (Keyboard.GetState().IsKeyDown(Keys.Q)) { ReSize -= 1; }
                if (Keyboard.GetState().IsKeyDown(Keys.E)) { ReSize += 1; }
                // CentroX, CentroY and ReSize only feed the X readout. W, A, S and D also steer the
                // left body, so these values change during play.
                if (Keyboard.GetState().IsKeyDown(Keys.W)) { CentroY -= 1; }
                if (Keyboard.GetState().IsKeyDown(Keys.S)) { CentroY += 1; }
                if (Keyboard.GetState().IsKeyDown(Keys.A)) { CentroX -= 1; }
                if (Keyboard.GetState().IsKeyDown(Keys.D)) { CentroX += 1; }

                // Everything from here to the pause check at the end happens only while a round
                // runs. Otherwise the only question is whether a new round can start.
                if (GAME_IS_RUN)
                {                  
                    //PAUSE
                    if (GAME_IS_PAUSE)
                    {
                        // While paused, none of the animation, collision or movement code below
                        // runs, so the rectangles Draw uses stay where they were. R, Escape and
                        // Start still reset.
                        if (Keyboard.GetState().IsKeyDown(Keys.C)) GAME_IS_PAUSE = false;
                    }
                    else
                    {
                        //INDICATOR_C
                        if (INDY_INC)
                        {
                            // From the starting 0 the value first climbs by 5 to 255, then falls
                            // to 100 and rises again. The distances 255 and 155 are both multiples
                            // of 5, so the byte meets both bounds exactly.
                            if (INDY_APLHA < 255)
                                INDY_APLHA += 5;
                            else
                                INDY_INC = false;
                        }
                        else
                        {
                            if (INDY_APLHA > 100)
                                INDY_APLHA -= 5;
                            else
                                INDY_INC = true;
                        }

                        //STAR_C
                        if (STAR_TURN_INC)
                        {
                            // The pickups' pivot offset rides this triangle wave, which takes 500
                            // updates each way.
                            if (STAR_TO_TURN < 500)
                                STAR_TO_TURN += 1;
                            else
                                STAR_TURN_INC = false;
                        }
                        else
                        {
                            if (STAR_TO_TURN > 0)
                                STAR_TO_TURN -= 1;
                            else
                                STAR_TURN_INC = true;
                        }

                        // Adds 0.025 each update until the angle reaches 6.2, then jumps to 0, so
                        // one turn takes about 248 updates.
                        if (STAR_ANGLE < 6.2)
                            STAR_ANGLE += 0.025f;
                        else
                            STAR_ANGLE = 0f;


                        // Each rectangle is centred on its body's X and Y. They are built before
                        // this update's pull and movement, so the collision tests below, and Draw,
                        // use where the bodies stood at the start of the update.
                        PLAYER_LEFT_RECT_DRAW = new Rectangle(PLAYER_LEFT_X - PLAYER_LEFT_DIM / 2, PLAYER_LEFT_Y - PLAYER_LEFT_DIM / 2, PLAYER_LEFT_DIM, PLAYER_LEFT_DIM);
                        PLAYER_RIGH_RECT_DRAW = new Rectangle(PLAYER_RIGH_X - PLAYER_RIGHT_DIM / 2, PLAYER_RIGH_Y - PLAYER_RIGHT_DIM / 2, PLAYER_RIGHT_DIM, PLAYER_RIGHT_DIM);
                        NEUTRON_RECT_DRAW = new Rectangle(NEUTRON_X - Game1.NEUTRON_DIM / 2, NEUTRON_Y - Game1.NEUTRON_DIM / 2, Game1.NEUTRON_DIM, Game1.NEUTRON_DIM);
                        ANTIMATERIA_RECT_DRAW = new Rectangle(ANTIMATERIA_X - Game1.ANTIMATERIA_DIM / 2, ANTIMATERIA_Y - Game1.ANTIMATERIA_DIM / 2, Game1.ANTIMATERIA_DIM, Game1.ANTIMATERIA_DIM);
                        PLAYER_LEFT_RECT_WAVE = new Rectangle(PLAYER_LEFT_X - PLAYER_LEFT_WAVE_DIM / 2, PLAYER_LEFT_Y - PLAYER_LEFT_WAVE_DIM / 2, PLAYER_LEFT_WAVE_DIM, PLAYER_LEFT_WAVE_DIM);
                        PLAYER_RIGH_RECT_WAVE = new Rectangle(PLAYER_RIGH_X - PLAYER_RIGHT_WAVE_DIM / 2, PLAYER_RIGH_Y - PLAYER_RIGHT_WAVE_DIM / 2, PLAYER_RIGHT_WAVE_DIM, PLAYER_RIGHT_WAVE_DIM);

                        //PLAYER_HIT: 
                        if (PLAYERS_VEL_ATRACTION > 0)
                            PLAYERS_VEL_ATRACTION -= 1;

                        ////////
                        if (PLAYER_LEFT_RECT_WAVE.Intersects(PLAYER_RIGH_RECT_DRAW) && PLAYER_RIGHT_LIVE)
                        {
                            // Only a strictly larger body pulls. With equal sizes, as at the start
                            // of every round with 100 each, neither side acts until a pickup has
                            // changed one of the sizes.
                            if (PLAYER_LEFT_DIM > PLAYER_RIGHT_DIM)
                            {
                                // The smaller body steps PLAYERS_VEL_ATRACTION pixels toward the
                                // larger one on each axis; when a coordinate is equal, it steps in
                                // the positive direction.
                                if (PLAYER_LEFT_X < PLAYER_RIGH_X)
                                    PLAYER_RIGH_X -= PLAYERS_VEL_ATRACTION;
                                else
                                    PLAYER_RIGH_X += PLAYERS_VEL_ATRACTION;

                                if (PLAYER_LEFT_Y < PLAYER_RIGH_Y)
                                    PLAYER_RIGH_Y -= PLAYERS_VEL_ATRACTION;
                                else
                                    PLAYER_RIGH_Y += PLAYERS_VEL_ATRACTION;

                                // The pull speed loses 1 per update above and gains 2 here, so
                                // held contact adds a net 1 per update. It runs 2, 3, 4 and so on
                                // up to 11, after which it swings between 10 and 11.
                                if (PLAYERS_VEL_ATRACTION < 10)
                                    PLAYERS_VEL_ATRACTION += 2;

                                // Each contact update moves one unit of size from the smaller body
                                // to the larger one, and the larger stops growing at
                                // PLAYERS_DIM_TOPE. The smaller body is marked dead on a contact
                                // update that finds its size already at 0, and the round then ends
                                // later in the same update.
                                if (PLAYER_LEFT_DIM < PLAYERS_DIM_TOPE)
                                    PLAYER_LEFT_DIM += 1;

                                if (PLAYER_RIGHT_DIM > 0)
                                    PLAYER_RIGHT_DIM -= 1;
                                else
                                    PLAYER_RIGHT_LIVE = false;

                                // Set on every contact update. The lockout at the top of Update
                                // lets one of these requests play, then drops the rest for 20
                                // updates.
                                if (!Is_Effect_Volumen_Mute)
                                    se_crash_bone01_PLAY_Begin = true;


                            }
                        }

                        // Mirror of the block above, with the right body as the larger one. Both
                        // blocks share the pull speed, and at most one can act in an update
                        // because each needs its own body to be strictly larger.
                        if (PLAYER_RIGH_RECT_WAVE.Intersects(PLAYER_LEFT_RECT_DRAW) && PLAYER_LEFT_LIVE)
                        {
                            if (PLAYER_RIGHT_DIM > PLAYER_LEFT_DIM)
                            {
                                if (PLAYER_RIGH_X < PLAYER_LEFT_X)
                                    PLAYER_LEFT_X -= PLAYERS_VEL_ATRACTION;
                                else
                                    PLAYER_LEFT_X += PLAYERS_VEL_ATRACTION;

                                if (PLAYER_RIGH_Y < PLAYER_LEFT_Y)
                                    PLAYER_LEFT_Y -= PLAYERS_VEL_ATRACTION;
                                else
                                    PLAYER_LEFT_Y += PLAYERS_VEL_ATRACTION;

                                if (PLAYERS_VEL_ATRACTION < 10)
                                    PLAYERS_VEL_ATRACTION += 2;

                                if (PLAYER_RIGHT_DIM < PLAYERS_DIM_TOPE)
                                    PLAYER_RIGHT_DIM += 1;

                                if (PLAYER_LEFT_DIM > 0)
                                    PLAYER_LEFT_DIM -= 1;
                                else
                                    PLAYER_LEFT_LIVE = false;

                                if (!Is_Effect_Volumen_Mute)
                                    se_crash_bone01_PLAY_Begin = true;




                            }
                        }
                        ////////

                        //POWER_NEUTRON:
                        if (NEUTRON_DIM > 0)
                        {
                            // Each pulse overlapping the neutron takes 1 from it and adds 1 to
                            // that body, capped at PLAYERS_DIM_TOPE. Both pulses can drain it in
                            // the same update, so it can drop by 2 and go below 0; the else below
                            // catches that case as well.
                            if (PLAYER_LEFT_RECT_WAVE.Intersects(NEUTRON_RECT_DRAW))
                            {
                                NEUTRON_DIM -= 1;
                                if (PLAYER_LEFT_DIM < PLAYERS_DIM_TOPE)
                                    PLAYER_LEFT_DIM += 1;

                            }
                            if (PLAYER_RIGH_RECT_WAVE.Intersects(NEUTRON_RECT_DRAW))
                            {
                                NEUTRON_DIM -= 1;
                                if (PLAYER_RIGHT_DIM < PLAYERS_DIM_TOPE)
                                    PLAYER_RIGHT_DIM += 1;

                            }
                        }
                        else
                        {
                            // The size goes back to 200 before the new position is picked, so the
                            // spawn range is computed with 200 and not with the emptied size.
                            NEUTRON_DIM = 200;
                            NEUTRON_X = Game1.GET_POS_RANDOM.Next(100, SCREEN_WIDTH - NEUTRON_DIM);
                            NEUTRON_Y = Game1.GET_POS_RANDOM.Next(100, SCREEN_HEIGHT - NEUTRON_DIM);
                        }

                        //POWER_ANTIMATERIA
                        if (ANTIMATERIA_DIM < PLAYERS_DIM_TOPE)
                        {
                            // Antimatter works the other way round: each overlapping pulse shrinks
                            // its body by 1 and grows the antimatter by 1, and a body already at 0
                            // is marked dead. Once the antimatter reaches PLAYERS_DIM_TOPE, it
                            // respawns at size 200 somewhere new.
                            if (PLAYER_LEFT_RECT_WAVE.Intersects(ANTIMATERIA_RECT_DRAW) && PLAYER_LEFT_LIVE)
                            {
                                ANTIMATERIA_DIM += 1;
                                if (PLAYER_LEFT_DIM > 0)
                                    PLAYER_LEFT_DIM -= 1;
                                else
                                    PLAYER_LEFT_LIVE = false;

                            }
                            if (PLAYER_RIGH_RECT_WAVE.Intersects(ANTIMATERIA_RECT_DRAW) && PLAYER_RIGHT_LIVE)
                            {
                                ANTIMATERIA_DIM += 1;
                                if (PLAYER_RIGHT_DIM > 0)
                                    PLAYER_RIGHT_DIM -= 1;
                                else
                                    PLAYER_RIGHT_LIVE = false;
                            }
                        }
                        else
                        {
                            // Same order as the neutron respawn: the size first, then the random
                            // range that depends on it.
                            ANTIMATERIA_DIM = 200;
                            ANTIMATERIA_X = Game1.GET_POS_RANDOM.Next(100, SCREEN_WIDTH - ANTIMATERIA_DIM);
                            ANTIMATERIA_Y = Game1.GET_POS_RANDOM.Next(100, SCREEN_HEIGHT - ANTIMATERIA_DIM);
                        }

                        //PLAYERS_LIVE
                        if (PLAYER_LEFT_LIVE && PLAYER_RIGHT_LIVE)
                        {
                            //PLAYER_LEFT_LIVE
                            if (PLAYER_LEFT_LIVE)
                            {
                                //POSITION_SELEC
                                if (IS_PRESS_KEY_S)                             // 1'Down'
                                {
                                    // The eight checks run in order, and a later match overwrites
                                    // an earlier one. So S alone gives 1, S with A ends as 8, and
                                    // W with S ends as 5. With no key held, none match and the old
                                    // heading stays, so a released body keeps drifting that way
                                    // while its speed runs down.
                                    PLAYER_LEFT_ANGLE = 1;
                                }
                                if (IS_PRESS_KEY_S && IS_PRESS_KEY_D)            // 2 'UP_D'
                                {
                                    PLAYER_LEFT_ANGLE = 2;
                                }
                                if (!IS_PRESS_KEY_S && IS_PRESS_KEY_D)           //3 'D'
                                {
                                    PLAYER_LEFT_ANGLE = 3;
                                }
                                if (IS_PRESS_KEY_W && IS_PRESS_KEY_D)            //4 'WD'
                                {
                                    PLAYER_LEFT_ANGLE = 4;
                                }
                                if (IS_PRESS_KEY_W && !IS_PRESS_KEY_D)           //5 'W' 
                                {
                                    PLAYER_LEFT_ANGLE = 5;
                                }
                                if (IS_PRESS_KEY_A && IS_PRESS_KEY_W)            //6 'WA'
                                {
                                    PLAYER_LEFT_ANGLE = 6;
                                }
                                if (IS_PRESS_KEY_A && !IS_PRESS_KEY_W)           //7 'A'
                                {
                                    PLAYER_LEFT_ANGLE = 7;
                                }
                                if (IS_PRESS_KEY_A && IS_PRESS_KEY_S)            // 's' //8
                                {
                                    PLAYER_LEFT_ANGLE = 8;
                                }
                                //END_POSITION_SELEC
                                switch (PLAYER_LEFT_ANGLE)
                                {
                                    // Each axis steps by the current speed only while the centre
                                    // is on the near side of the bound tested, and the test comes
                                    // before the step. Case 1 adds to Y, 3 adds to X, 5 subtracts
                                    // from Y and 7 subtracts from X; the even cases combine their
                                    // two neighbours, so 2 adds to both and 6 subtracts from both.
                                    case 1:
                                        if (PLAYER_LEFT_Y < SCREEN_HEIGHT - PLAYER_LEFT_DIM / 2)
                                            PLAYER_LEFT_Y += PLAYER_LEFT_VEL;
                                        break;
                                    case 2:
                                        if (PLAYER_LEFT_X < SCREEN_WIDTH - PLAYER_LEFT_DIM / 2)
                                            PLAYER_LEFT_X += PLAYER_LEFT_VEL;
                                        if (PLAYER_LEFT_Y < SCREEN_HEIGHT - PLAYER_LEFT_DIM / 2)
                                            PLAYER_LEFT_Y += PLAYER_LEFT_VEL;
                                        break;
                                    case 3:
                                        if (PLAYER_LEFT_X < SCREEN_WIDTH - PLAYER_LEFT_DIM / 2)
                                            PLAYER_LEFT_X += PLAYER_LEFT_VEL;
                                        break;
                                    case 4:
                                        if (PLAYER_LEFT_X < SCREEN_WIDTH - PLAYER_LEFT_DIM / 2)
                                            PLAYER_LEFT_X += PLAYER_LEFT_VEL;
                                        if (PLAYER_LEFT_Y > 0)
                                            PLAYER_LEFT_Y -= PLAYER_LEFT_VEL;
                                        break;
                                    case 5:
                                        if (PLAYER_LEFT_Y > PLAYER_LEFT_DIM / 2)
                                            PLAYER_LEFT_Y -= PLAYER_LEFT_VEL;
                                        break;
                                    case 6:
                                        if (PLAYER_LEFT_X > 0)
                                            PLAYER_LEFT_X -= PLAYER_LEFT_VEL;
                                        if (PLAYER_LEFT_Y > 0)
                                            PLAYER_LEFT_Y -= PLAYER_LEFT_VEL;
                                        break;
                                    case 7:
                                        if (PLAYER_LEFT_X > PLAYER_LEFT_DIM / 2)
                                            PLAYER_LEFT_X -= PLAYER_LEFT_VEL;
                                        break;
                                    case 8:
                                        if (PLAYER_LEFT_X > 0)
                                            PLAYER_LEFT_X -= PLAYER_LEFT_VEL;
                                        if (PLAYER_LEFT_Y < SCREEN_HEIGHT - PLAYER_LEFT_DIM / 2)
                                            PLAYER_LEFT_Y += PLAYER_LEFT_VEL;
                                        break;
                                }

                                //PLAYER_WAVE_UPDATE
                                if (PLAYER_LEFT_WAVE_ALPHA > 0)
                                {
                                    // The pulse grows by an eighth of the body's size each update
                                    // and starts to fade once it is a quarter larger than the
                                    // body. For a size of 100 it grows 12 per update, starts
                                    // fading at 136 on the third update, and reaches 0 opacity
                                    // after 17 fades at 328. The next update restarts it at 100
                                    // with full opacity.
                                    PLAYER_LEFT_WAVE_DIM += PLAYER_LEFT_DIM / 8;
                                    if (PLAYER_LEFT_WAVE_DIM > PLAYER_LEFT_DIM + PLAYER_LEFT_DIM / 4)
                                        PLAYER_LEFT_WAVE_ALPHA -= 15;
                                }
                                else
                                {
                                    PLAYER_LEFT_WAVE_DIM = PLAYER_LEFT_DIM;
                                    PLAYER_LEFT_WAVE_ALPHA = 255;
                                }

                                //MOVE_VELOCITY
                                if (PLAYER_LEFT_VEL_DIV < 1)
                                    PLAYER_LEFT_VEL_DIV++;
                                else
                                {
                                    // The speed changes only on every second update. With no
                                    // direction held it falls by 1 toward 0; with any direction
                                    // held it rises by 1 toward the cap below.
                                    PLAYER_LEFT_VEL_DIV = 0;
                                    if (!IS_PRESS_KEY_D && !IS_PRESS_KEY_A && !IS_PRESS_KEY_W && !IS_PRESS_KEY_S)
                                    {
                                        if (PLAYER_LEFT_VEL > 0)
                                            PLAYER_LEFT_VEL--;
                                    }
                                    else
                                    {
                                        // The cap is (PLAYERS_DIM_TOPE − size) / 40 in integer
                                        // division: size 100 gives 12, size 400 gives 5, and any
                                        // size above 560 gives 0, which the next line lifts to 1
                                        // so a held key moves the body at speed 1 or more. The cap
                                        // only blocks rising, so a body that grows keeps its
                                        // earlier speed while keys stay held.
                                        if (PLAYER_LEFT_VEL < (PLAYERS_DIM_TOPE - PLAYER_LEFT_DIM) / 40)
                                            PLAYER_LEFT_VEL++;
                                        if (PLAYER_LEFT_VEL == 0)
                                            PLAYER_LEFT_VEL = 1;
                                    }
                                }
                            }
                            else
                            {
                                if (PLAYER_LEFT_DIM > 0)
                                    PLAYER_LEFT_DIM--;
                            }
                            //END_PLAYER_LEFT_POS

                            //PLAYER_RIGHT_LIVE:
                            if (PLAYER_RIGHT_LIVE)
                            {
                                //POSITION_SELEC
                                if (IS_PRESS_KEY_DOWN)                             // 1'Down'
                                {
                                    // Same heading, movement, pulse and speed rules as the left
                                    // body, read from the arrow-key flags.
                                    PLAYER_RIGH_ANGLE = 1;
                                }
                                if (IS_PRESS_KEY_DOWN && IS_PRESS_KEY_RIGH)            // 2 'UP_D'
                                {
                                    PLAYER_RIGH_ANGLE = 2;
                                }
                                if (!IS_PRESS_KEY_DOWN && IS_PRESS_KEY_RIGH)           //3 'D'
                                {
                                    PLAYER_RIGH_ANGLE = 3;
                                }
                                if (IS_PRESS_KEY_UP && IS_PRESS_KEY_RIGH)            //4 'WD'
                                {
                                    PLAYER_RIGH_ANGLE = 4;
                                }
                                if (IS_PRESS_KEY_UP && !IS_PRESS_KEY_RIGH)           //5 'W' 
                                {
                                    PLAYER_RIGH_ANGLE = 5;
                                }
                                if (IS_PRESS_KEY_LEFT && IS_PRESS_KEY_UP)            //6 'WA'
                                {
                                    PLAYER_RIGH_ANGLE = 6;
                                }
                                if (IS_PRESS_KEY_LEFT && !IS_PRESS_KEY_UP)           //7 'A'
                                {
                                    PLAYER_RIGH_ANGLE = 7;
                                }
                                if (IS_PRESS_KEY_LEFT && IS_PRESS_KEY_DOWN)            // 's' //8
                                {
                                    PLAYER_RIGH_ANGLE = 8;
                                }
                                //END_POSITION_SELEC

                                switch (PLAYER_RIGH_ANGLE)
                                {
                                    case 1:
                                        if (PLAYER_RIGH_Y < SCREEN_HEIGHT - PLAYER_RIGHT_DIM / 2)
                                            PLAYER_RIGH_Y += PLAYER_RIGH_VEL;
                                        break;
                                    case 2:
                                        if (PLAYER_RIGH_X < SCREEN_WIDTH - PLAYER_RIGHT_DIM / 2)
                                            PLAYER_RIGH_X += PLAYER_RIGH_VEL;
                                        if (PLAYER_RIGH_Y < SCREEN_HEIGHT - PLAYER_RIGHT_DIM / 2)
                                            PLAYER_RIGH_Y += PLAYER_RIGH_VEL;
                                        break;
                                    case 3:
                                        if (PLAYER_RIGH_X < SCREEN_WIDTH - PLAYER_RIGHT_DIM / 2)
                                            PLAYER_RIGH_X += PLAYER_RIGH_VEL;
                                        break;
                                    case 4:
                                        if (PLAYER_RIGH_X < SCREEN_WIDTH - PLAYER_RIGHT_DIM / 2)
                                            PLAYER_RIGH_X += PLAYER_RIGH_VEL;
                                        if (PLAYER_RIGH_Y > 0)
                                            PLAYER_RIGH_Y -= PLAYER_RIGH_VEL;
                                        break;
                                    case 5:
                                        if (PLAYER_RIGH_Y > PLAYER_RIGHT_DIM / 2)
                                            PLAYER_RIGH_Y -= PLAYER_RIGH_VEL;
                                        break;
                                    case 6:
                                        if (PLAYER_RIGH_X > 0)
                                            PLAYER_RIGH_X -= PLAYER_RIGH_VEL;
                                        if (PLAYER_RIGH_Y > 0)
                                            PLAYER_RIGH_Y -= PLAYER_RIGH_VEL;
                                        break;
                                    case 7:
                                        if (PLAYER_RIGH_X > PLAYER_RIGHT_DIM / 2)
                                            PLAYER_RIGH_X -= PLAYER_RIGH_VEL;
                                        break;
                                    case 8:
                                        if (PLAYER_RIGH_X > 0)
                                            PLAYER_RIGH_X -= PLAYER_RIGH_VEL;
                                        if (PLAYER_RIGH_Y < SCREEN_HEIGHT - PLAYER_RIGHT_DIM / 2)
                                            PLAYER_RIGH_Y += PLAYER_RIGH_VEL;
                                        break;
                                }

                                //PLAYER_WAVE_UPDATE
                                if (PLAYER_RIGHT_WAVE_ALPHA > 0)
                                {
                                    PLAYER_RIGHT_WAVE_DIM += PLAYER_RIGHT_DIM / 8;
                                    if (PLAYER_RIGHT_WAVE_DIM > PLAYER_RIGHT_DIM + PLAYER_RIGHT_DIM / 4)
                                        PLAYER_RIGHT_WAVE_ALPHA -= 15;
                                }
                                else
                                {
                                    PLAYER_RIGHT_WAVE_DIM = PLAYER_RIGHT_DIM;
                                    PLAYER_RIGHT_WAVE_ALPHA = 255;
                                }

                                //MOVE_VELOCITY
                                if (PLAYER_RIGH_VEL_DIV < 1)
                                    PLAYER_RIGH_VEL_DIV++;
                                else
                                {
                                    PLAYER_RIGH_VEL_DIV = 0;
                                    if (!IS_PRESS_KEY_RIGH && !IS_PRESS_KEY_LEFT && !IS_PRESS_KEY_UP && !IS_PRESS_KEY_DOWN)
                                    {
                                        if (PLAYER_RIGH_VEL > 0)
                                            PLAYER_RIGH_VEL--;
                                    }
                                    else
                                    {
                                        if (PLAYER_RIGH_VEL < (PLAYERS_DIM_TOPE - PLAYER_RIGHT_DIM) / 40)
                                            PLAYER_RIGH_VEL++;
                                        if (PLAYER_RIGH_VEL == 0)
                                            PLAYER_RIGH_VEL = 1;
                                    }

                                }
                            }
                            else
                            {
                                if (PLAYER_RIGHT_DIM > 0)
                                    PLAYER_RIGHT_DIM--;
                            }
                            //END_PLAYER_RIGHT_POS

                        }
                        else
                        {
                            // Reached in the same update that a live flag was cleared. The music
                            // pauses, the winner sound is requested unless muted, and Draw
                            // switches to the win image because one live flag is now false.
                            GAME_IS_RUN = false;
                            MediaPlayer.Pause();
                            if (!Is_Effect_Volumen_Mute)
                                SOUND_WINNER_PLAY_Begin = true;
                        }
                    }
                    //***************************************************
                    //PAUSE
                    if (Keyboard.GetState().IsKeyDown(Keys.P)) GAME_IS_PAUSE = true;
                }
                else
                {
                    // A new round can start only with both bodies alive, so after a win a reset
                    // has to come first.
                    if (PLAYER_LEFT_LIVE && PLAYER_RIGHT_LIVE)
                    {
                        if (GamePad.GetState(PlayerIndex.One).Buttons.Start == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Two).Buttons.Start == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Enter))
                        {
                            GAME_IS_RUN = true;
                            if (!Is_Music_Volumen_Mute)
                                MediaPlayer.Play(SoundTrack);
                        }

                    }
                }

            }
            // Runs on every update, even during the fade. Keys.Subtract and Keys.Add are the
            // numeric keypad's minus and plus keys.
            if (ValVolCounter > 10)
            {
                if (Keyboard.GetState().IsKeyDown(Keys.Subtract))
                {
                    SOUND_TRACK_GGJ17_Volume = Func_ValueVolumeChange(SOUND_TRACK_GGJ17_Volume, false);
                    ValVolCounter = 0;
                }
                if (Keyboard.GetState().IsKeyDown(Keys.Add))
                {
                    SOUND_TRACK_GGJ17_Volume = Func_ValueVolumeChange(SOUND_TRACK_GGJ17_Volume, true);
                    ValVolCounter = 0;
                }
                // Assigned on every update once the throttle has passed 10, not only on the update
                // a key is pressed.
                MediaPlayer.Volume = SOUND_TRACK_GGJ17_Volume; // 0.0f a 1.0f

            }
            else
                ValVolCounter++;


                // Lets the framework update any registered components after the game's own logic.
                base.Update(gameTime);
        }

        /// <summary>
        /// Restores sizes, positions, both stars and both live flags. GAME_IS_RUN, pause, speeds,
        /// headings and the pull speed are kept. A reset during a round therefore continues that
        /// round, and the bodies may still be moving. Unless muted, Resume undoes the Pause from a
        /// win.
        /// </summary>
        private void PROC_RESET()
        {
            if (!Is_Music_Volumen_Mute)
                MediaPlayer.Resume();
            PLAYERS_DIM_TOPE = 600;
            PLAYER_LEFT_DIM = 100;
            PLAYER_LEFT_WAVE_DIM = 100;
            PLAYER_RIGHT_DIM = 100;
            PLAYER_RIGHT_WAVE_DIM = 100;
            PLAYER_LEFT_WAVE_ALPHA = 255;
            PLAYER_RIGHT_WAVE_ALPHA = 255;
            PLAYER_LEFT_X = 100;
            PLAYER_LEFT_Y = SCREEN_HEIGHT / 2 - 50;
            // Uses PLAYER_RIGHT_DIM after it was set back to 100 above, so the right body always
            // returns to X = 1820 whatever its size was.
            PLAYER_RIGH_X = Game1.SCREEN_WIDTH - PLAYER_RIGHT_DIM / 2 - 50;
            PLAYER_RIGH_Y = Game1.SCREEN_HEIGHT / 2 - 50;
            NEUTRON_DIM = 200;
            // NEUTRON_DIM and ANTIMATERIA_DIM are restored before their positions are picked,
            // which keeps both spawn ranges at 100 to 1719 across by 100 to 879 down.
            NEUTRON_X = Game1.GET_POS_RANDOM.Next(100, SCREEN_WIDTH - NEUTRON_DIM);
            NEUTRON_Y = Game1.GET_POS_RANDOM.Next(100, SCREEN_HEIGHT - NEUTRON_DIM);
            ANTIMATERIA_DIM = 200;
            ANTIMATERIA_X = Game1.GET_POS_RANDOM.Next(100, SCREEN_WIDTH - ANTIMATERIA_DIM);
            ANTIMATERIA_Y = Game1.GET_POS_RANDOM.Next(100, SCREEN_HEIGHT - ANTIMATERIA_DIM);
            PLAYER_LEFT_LIVE = true;
            PLAYER_RIGHT_LIVE = true;
        }

        /// <summary>
        /// Moves a volume one tenth up or down along the fixed ladder 0, 0.1 and so on up to 1,
        /// holding at 0 going down and at 1 going up.
        /// </summary>
        private float Func_ValueVolumeChange(float fValVolTmp, bool VolIsInc)
        {
            // Steps are matched by exact float equality, so only values this method itself returns
            // are recognised. Anything else, such as the starting 0.06, becomes 0.5 whichever way
            // is asked.
            if (fValVolTmp == 0f)
            {
                if (VolIsInc) fValVolTmp = 0.1f;
            }
            else if (fValVolTmp == 0.1f)
            {
                if (VolIsInc) fValVolTmp = 0.2f; else fValVolTmp = 0f;
            }
            else if (fValVolTmp == 0.2f)
            {
                if (VolIsInc) fValVolTmp = 0.3f; else fValVolTmp = 0.1f;
            }
            else if (fValVolTmp == 0.3f)
            {
                if (VolIsInc) fValVolTmp = 0.4f; else fValVolTmp = 0.2f;
            }
            else if (fValVolTmp == 0.4f)
            {
                if (VolIsInc) fValVolTmp = 0.5f; else fValVolTmp = 0.3f;
            }
            else if (fValVolTmp == 0.5f)
            {
                if (VolIsInc) fValVolTmp = 0.6f; else fValVolTmp = 0.4f;
            }
            else if (fValVolTmp == 0.6f)
            {
                if (VolIsInc) fValVolTmp = 0.7f; else fValVolTmp = 0.5f;
            }
            else if (fValVolTmp == 0.7f)
            {
                if (VolIsInc) fValVolTmp = 0.8f; else fValVolTmp = 0.6f;
            }
            else if (fValVolTmp == 0.8f)
            {
                if (VolIsInc) fValVolTmp = 0.9f; else fValVolTmp = 0.7f;
            }
            else if (fValVolTmp == 0.9f)
            {
                if (VolIsInc) fValVolTmp = 1f; else fValVolTmp = 0.8f;
            }
            else if (fValVolTmp == 1f)
            {
                if (!VolIsInc) fValVolTmp = 0.9f;
            }
            else
                fValVolTmp = 0.5f;
            return fValVolTmp;
        }

        /// <summary>
        /// Turns ValueVolumen, expected in 0 to 10, into the bar string drawn at the bottom left,
        /// with one bar per tenth of volume.
        /// </summary>
        private void Proc_ValueVolumen()
        {
            switch (ValueVolumen)
            {               
                case 0:
                    sPercetVolumen = "----------+";
                    break;
                case 1:
                    sPercetVolumen = "-|--------- +";
                    break;
                case 2:
                    sPercetVolumen = "-||-------- +";
                    break;
                case 3:
                    sPercetVolumen = "-|||------- +";
                    break;
                case 4:
                    sPercetVolumen = "-||||------ +";
                    break;
                case 5:
                    sPercetVolumen = "- |||||----- +";
                    break;
                case 6:
                    sPercetVolumen = "- ||||||---- +";
                    break;
                case 7:
                    sPercetVolumen = "- |||||||--- +";
                    break;
                case 8:
                    sPercetVolumen = "- ||||||||-- +";
                    break;
                case 9:
                    sPercetVolumen = "- |||||||||- +";
                    break;
                case 10:
                    sPercetVolumen = "- |||||||||| +";
                    break;
                // Any other value leaves the previous string in place.
                default:
                    break;
            }
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Cleared to a solid colour; the background texture drawn next covers it wherever it
            // reaches.
            GraphicsDevice.Clear(Color.CornflowerBlue);

            // Begin with no arguments draws in call order, so later draws land on top and the
            // layer depth values passed below make no difference.
            spriteBatch.Begin();

            //MAP:
            spriteBatch.Draw(MAP_MAIN, new Rectangle(0, 0, MAP_MAIN.Width, MAP_MAIN.Height), null, new Color(MAP_MAIN_APLHA, MAP_MAIN_APLHA, MAP_MAIN_APLHA, MAP_MAIN_APLHA),
                              0, new Vector2(0, 0), SpriteEffects.None, 0);
            // The front layer is sized from MAP_MAIN's dimensions, not its own, so the two layers
            // line up. It is drawn untinted over the pulsing back layer.
            spriteBatch.Draw(MAP_MAIN_FRONT, new Rectangle(0, 0, MAP_MAIN.Width, MAP_MAIN.Height), null, Color.White,
                              0, new Vector2(0, 0), SpriteEffects.None, 0);
            // For a width above 1920, a horizontally flipped copy of both layers fills the space
            // to the right of the first.
            if (SCREEN_WIDTH > 1920)
            {
                spriteBatch.Draw(MAP_MAIN, new Rectangle(MAP_MAIN.Width, 0, MAP_MAIN.Width, MAP_MAIN.Height), null, new Color(MAP_MAIN_APLHA, MAP_MAIN_APLHA, MAP_MAIN_APLHA, MAP_MAIN_APLHA),
                             0, new Vector2(0, 0), SpriteEffects.FlipHorizontally, 0);
                spriteBatch.Draw(MAP_MAIN_FRONT, new Rectangle(MAP_MAIN.Width, 0, MAP_MAIN.Width, MAP_MAIN.Height), null, Color.White,
                                  0, new Vector2(0, 0), SpriteEffects.FlipHorizontally, 0);
            }



            if (GAME_IS_RUN)
            {              
                //IGDAPY
                spriteBatch.Draw(IGDAPY, new Rectangle(Game1.SCREEN_WIDTH - IGDAPY.Width, 10, IGDAPY.Width, IGDAPY.Height), null, new Color(MAP_MAIN_APLHA, MAP_MAIN_APLHA, MAP_MAIN_APLHA, MAP_MAIN_APLHA), 0, new Vector2(0, 0), SpriteEffects.None, 0);

                // Holding T draws solid hitboxes from the current X, Y and size rather than from
                // the stored rectangles, so they can sit one update's movement away from the
                // sprites drawn with those rectangles.
                if (Keyboard.GetState().IsKeyDown(Keys.T))
                {
                    //Hitbox_Player_Left:
                    spriteBatch.Draw(WhitePoint, new Rectangle(PLAYER_LEFT_X - PLAYER_LEFT_DIM / 2, PLAYER_LEFT_Y - PLAYER_LEFT_DIM / 2, PLAYER_LEFT_DIM, PLAYER_LEFT_DIM), null, Color.Red, 0, new Vector2(0, 0), SpriteEffects.None, 0);
                    //Hitbox_Player_Rigth:
                    spriteBatch.Draw(WhitePoint, new Rectangle(PLAYER_RIGH_X - PLAYER_RIGHT_DIM / 2, PLAYER_RIGH_Y - PLAYER_RIGHT_DIM / 2, PLAYER_RIGHT_DIM, PLAYER_RIGHT_DIM), null, Color.Blue, 0, new Vector2(0, 0), SpriteEffects.None, 0);
                }
                if (PLAYER_LEFT_LIVE)
                {
                    // The body sprite takes the pulsing INDY_APLHA tint, while its pulse reuses
                    // the same texture in pure red at the pulse's own opacity. The "(+)" label
                    // offset roughly centres it on the body.
                    spriteBatch.Draw(P1_RED, PLAYER_LEFT_RECT_DRAW, null, new Color(INDY_APLHA, INDY_APLHA, INDY_APLHA, INDY_APLHA), 0, new Vector2(0, 0), SpriteEffects.None, 0);
                    spriteBatch.Draw(P1_RED, PLAYER_LEFT_RECT_WAVE, null, new Color(255, 0, 0, (int)PLAYER_LEFT_WAVE_ALPHA), 0, new Vector2(0, 0), SpriteEffects.None, 0);
                    spriteBatch.DrawString(Font1, "(+)", new Vector2(PLAYER_LEFT_X - 16, PLAYER_LEFT_Y - 17), Color.Red, 0f, new Vector2(0, 0), 1f, SpriteEffects.None, 1f);
                }

                //NEUTRON:
                spriteBatch.Draw(NEUTRON, NEUTRON_RECT_DRAW, null, new Color(INDY_APLHA, INDY_APLHA, INDY_APLHA, INDY_APLHA), STAR_ANGLE, new Vector2(STAR_TO_TURN + Game1.NEUTRON_DIM / 2, STAR_TO_TURN + Game1.NEUTRON_DIM / 2), SpriteEffects.None, 0);
                //ANTIMATERIA:
                spriteBatch.Draw(ANTIMATERIA, ANTIMATERIA_RECT_DRAW, null, new Color(INDY_APLHA, INDY_APLHA, INDY_APLHA, INDY_APLHA), -STAR_ANGLE, new Vector2(STAR_TO_TURN + Game1.ANTIMATERIA_DIM / 2, STAR_TO_TURN + Game1.ANTIMATERIA_DIM / 2), SpriteEffects.None, 0);
                // Drawing the two pickups between the bodies puts them above the red body and
                // below the blue one. Their pivot is offset by STAR_TO_TURN, so they swing as well
                // as spin, and the antimatter turns the opposite way through the negated angle.
                if (PLAYER_RIGHT_LIVE)
                {
                    spriteBatch.Draw(P2_BLUE, PLAYER_RIGH_RECT_DRAW, null, new Color(INDY_APLHA, INDY_APLHA, INDY_APLHA, INDY_APLHA), 0, new Vector2(0, 0), SpriteEffects.None, 0);
                    spriteBatch.Draw(P2_BLUE, PLAYER_RIGH_RECT_WAVE, null, new Color(0, 0, 255, (int)PLAYER_RIGHT_WAVE_ALPHA), 0, new Vector2(0, 0), SpriteEffects.None, 0);
                    spriteBatch.DrawString(Font1, "(-)", new Vector2(PLAYER_RIGH_X + -12, PLAYER_RIGH_Y + -17), Color.Blue, 0f, new Vector2(0, 0), 1f, SpriteEffects.None, 1f);

                }

                //WRITE_NAME_GRAVITYWARS
                spriteBatch.Draw(GRAVITY, new Rectangle(Game1.SCREEN_WIDTH / 2 - 300, 5 , GRAVITY.Width / 2, GRAVITY.Height / 2), null, new Color(MAP_MAIN_APLHA, MAP_MAIN_APLHA, MAP_MAIN_APLHA, MAP_MAIN_APLHA), 0, new Vector2(0, 0), SpriteEffects.None, 0);
                // In play, the title images are drawn at half size along the top edge, both with
                // the pulsing background tint.
                spriteBatch.Draw(WARS, new Rectangle(Game1.SCREEN_WIDTH / 2 + 500 - 484, 5, WARS.Width / 2, WARS.Height / 2), null, new Color(MAP_MAIN_APLHA, MAP_MAIN_APLHA, MAP_MAIN_APLHA, MAP_MAIN_APLHA), 0, new Vector2(0, 0), SpriteEffects.None, 0);

                // Help lines at half scale in two corners; the pause text or pause hint sits near
                // the bottom centre.
                spriteBatch.DrawString(TITLE, "press M to MUTE/RESUME", new Vector2(Game1.SCREEN_WIDTH - 500 , Game1.SCREEN_HEIGHT - 50), Color.WhiteSmoke, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 1f);
                spriteBatch.DrawString(TITLE, "press R to GAME RESET ", new Vector2(0 , 0), Color.WhiteSmoke, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 1f);


                //GAME_IS_PAUSE:
                if (GAME_IS_PAUSE)
                {
                    // The pause state is shown from GAME_IS_PAUSE alone; Update sets it with P and
                    // clears it with C.
                    spriteBatch.DrawString(SUBTITLE, "press C to continue ", new Vector2(Game1.SCREEN_WIDTH / 2 - 360 + 174, Game1.SCREEN_HEIGHT - 50), Color.WhiteSmoke, 0f, new Vector2(0, 0), 1f, SpriteEffects.None, 1f);
                    spriteBatch.DrawString(TITLE, "PAUSE!", new Vector2(Game1.SCREEN_WIDTH / 2 - 150, Game1.SCREEN_HEIGHT / 2), Color.WhiteSmoke, 0f, new Vector2(0, 0), 1f, SpriteEffects.None, 1f);
                }
                else
                    spriteBatch.DrawString(SUBTITLE, "press P to pause",  new Vector2(Game1.SCREEN_WIDTH / 2 - 360 + 174, Game1.SCREEN_HEIGHT - 50), Color.WhiteSmoke, 0f, new Vector2(0, 0), 1f, SpriteEffects.None, 1f);
            }
            else
            {
                //LOGOS_BEGIN
                if (LOGO_COLOR_ALPHA_ADV)
                {
                    // Runs once per Draw while no round is running. LOGO_COLOR_ALPHA_1 first
                    // climbs from 0 to 255, then swings between 200 and 255, and it tints the
                    // GGJ17 image below.
                    if (LOGO_COLOR_ALPHA_1 < 255)
                    {
                        //for init
                        LOGO_COLOR_ALPHA_2 -= 1;
                        LOGO_COLOR_ALPHA_1 += 1;
                    }
                    else
                        LOGO_COLOR_ALPHA_ADV = false;
                }
                else
                {
                    if (LOGO_COLOR_ALPHA_1 > 200)
                    {
                        //for init
                        LOGO_COLOR_ALPHA_2 += 1;
                        LOGO_COLOR_ALPHA_1 -= 1;
                    }
                    else
                        LOGO_COLOR_ALPHA_ADV = true;

                }
                // With both bodies alive this is the title screen. Otherwise a round has ended,
                // and only the win image for the surviving colour is shown until a reset.
                if (PLAYER_LEFT_LIVE && PLAYER_RIGHT_LIVE)
                {
                    //WRITE_NAME_GRAVITYWARS
                    spriteBatch.Draw(GRAVITY, new Rectangle(844, 292, GRAVITY.Width, GRAVITY.Height), null, new Color(MAP_MAIN_APLHA, MAP_MAIN_APLHA, MAP_MAIN_APLHA, MAP_MAIN_APLHA), 0, new Vector2(0, 0), SpriteEffects.None, 0);
                    spriteBatch.Draw(WARS, new Rectangle(1004, 473, WARS.Width, WARS.Height), null, new Color(MAP_MAIN_APLHA, MAP_MAIN_APLHA, MAP_MAIN_APLHA, MAP_MAIN_APLHA), 0, new Vector2(0, 0), SpriteEffects.None, 0);


                    //GGJ17:
                    spriteBatch.Draw(GGJ17, new Rectangle(1442,
                                                    344,
                                                    GGJ17.Width / 4,
                                                    GGJ17.Height / 4), 
                                                    null, new Color(LOGO_COLOR_ALPHA_1, LOGO_COLOR_ALPHA_1, LOGO_COLOR_ALPHA_1, LOGO_COLOR_ALPHA_1),
                                                    0, new Vector2(0, 0), SpriteEffects.None, 0);
                    spriteBatch.Draw(IGDAPY, new Rectangle(1183, 652, IGDAPY.Width, IGDAPY.Height), null, new Color(MAP_MAIN_APLHA, MAP_MAIN_APLHA, MAP_MAIN_APLHA, MAP_MAIN_APLHA), 0, new Vector2(0, 0), SpriteEffects.None, 0);

                    // Toggled on every Draw, so "press START" shows on every other frame and
                    // flickers.
                    if (PRESS_START)
                    {
                        spriteBatch.DrawString(SUBTITLE, "press START", new Vector2(1024, Game1.SCREEN_HEIGHT / 2 + 322), Color.WhiteSmoke, 0f, new Vector2(0, 0), 1f, SpriteEffects.None, 1f);
                        PRESS_START = false;
                    }
                    else
                        PRESS_START = true;

                    // Credits image at fixed coordinates, untinted.
                    spriteBatch.Draw(CREDITS, new Rectangle(10, 210, CREDITS.Width, CREDITS.Height), null, Color.White, 0, new Vector2(0, 0), SpriteEffects.None, 0);
                }
                else
                {
                    //BLUE_WINS:
                    if (!PLAYER_LEFT_LIVE)
                        spriteBatch.Draw(BLUE_WINS, new Rectangle(Game1.SCREEN_WIDTH / 2 - 320, Game1.SCREEN_HEIGHT / 2 - 200, RED_WINS.Width, RED_WINS.Height), null, Color.White, 0, new Vector2(0, 0), SpriteEffects.None, 0);
                    //RED_WINS:
                    if (!PLAYER_RIGHT_LIVE)
                        spriteBatch.Draw(RED_WINS, new Rectangle(Game1.SCREEN_WIDTH / 2 - 320, Game1.SCREEN_HEIGHT / 2 - 200, BLUE_WINS.Width, BLUE_WINS.Height), null, Color.White, 0, new Vector2(0, 0), SpriteEffects.None, 0);
                }

            }

            //TEST:
            if (Keyboard.GetState().IsKeyDown(Keys.X))
            {
                // Holding X shows a readout of ValueVolumen, the music volume and the ReSize,
                // CentroX and CentroY counters. ValueVolumen here is the value from the previous
                // Draw, because it is rebuilt only below.
                spriteBatch.DrawString(Font1, "X: " + ValueVolumen + " Y: " + SOUND_TRACK_GGJ17_Volume + " RZ: " + ReSize, new Vector2(500, 500), Color.White, 0f, new Vector2(0, 0), 1f, SpriteEffects.None, 1f);
                spriteBatch.DrawString(Font1, "RED DIM: " + CentroX + " BLUE DIM: " + CentroY + " RZ: " + ReSize, new Vector2(500, 550), Color.White, 0f, new Vector2(0, 0), 1f, SpriteEffects.None, 1f);
            }

            // The cast drops the fraction, so a volume of 0.5 gives 5. The level is recomputed
            // here on every frame before the bar string is built.
            ValueVolumen = (byte)(SOUND_TRACK_GGJ17_Volume * 10);
            Proc_ValueVolumen();
            spriteBatch.DrawString(SUBTITLE, "MUSIC VOL = " + sPercetVolumen, new Vector2(0, Game1.SCREEN_HEIGHT - 50), Color.White, 0f, new Vector2(0, 0), 1f, SpriteEffects.None, 1f);
            // Drawn last, so it covers everything. With equal channels, the overlay starts as
            // opaque white and thins to nothing as FADE_OFF_ALPHA counts down.
            spriteBatch.Draw(WhitePoint, new Rectangle(0, 0, SCREEN_WIDTH, SCREEN_HEIGHT), null, new Color(FADE_OFF_ALPHA, FADE_OFF_ALPHA, FADE_OFF_ALPHA, FADE_OFF_ALPHA), 0, new Vector2(0, 0), SpriteEffects.None, 0);

            spriteBatch.End();

            // Lets the framework draw any registered drawable components after the sprite batch
            // has ended.
            base.Draw(gameTime);
        }


    }
}
