/*
 * These tests drive a Game1 subclass one update at a time with chosen keys held, reading and
 * setting the game's private fields by name, and check the game's behaviour: the opening fade,
 * starting rounds, steering, the stars, draining, winning, pause, reset, mute, music volume and
 * the debug views. Title runs the fade to its end, Round builds on Title by starting a round and
 * parking both stars, and Touch overlaps the two bodies. Screen returns the drawn back buffer,
 * which Pixel indexes. Each test owns its game in a using block, so the game is disposed before
 * the next test creates one.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

// Every test drives a game of its own on one window and one sound device.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GRAVITYWAR_PC
{
    /// <summary>
    /// One test for each job of the game, through Game1 as Program starts it.
    /// </summary>
    public class Game1Tests
    {
        /// <summary>
        /// Pixel uses this as the row length of the back buffer returned by Screen, so the index is
        /// only right when the back buffer is 1920 pixels wide.
        /// </summary>
        private static int SCREEN_WIDTH = 1920;

        /// <summary>
        /// A game on the title, once the fade is over.
        /// </summary>
        static TestGame Title()
        {
            TestGame game = new TestGame();
            // The start test shows FADE_OFF_ALPHA dropping by one per update, so stepping as many
            // updates as it still holds brings it to exactly 0.
            game.Step(game.Get<byte>("FADE_OFF_ALPHA"));
            return game;
        }

        /// <summary>
        /// A round just started with Enter, with both stars moved to the bottom, off the bodies'
        /// paths.
        /// </summary>
        static TestGame Round()
        {
            TestGame game = Title();
            // One update with Enter held on the title starts a round, as StartRound checks through
            // GAME_IS_RUN.
            game.Step(1, Keys.Enter);
            // At y 950 both stars sit at the bottom, off the bodies' paths, so they do not feed or
            // shrink a body unless a test moves them.
            game.Set("NEUTRON_X", 300);
            game.Set("NEUTRON_Y", 950);
            game.Set("ANTIMATERIA_X", 1600);
            game.Set("ANTIMATERIA_Y", 950);
            return game;
        }

        /// <summary>
        /// Puts the blue body 20 to the right of the red one, inside the red body and its wave.
        /// </summary>
        static void Touch(TestGame game)
        {
            // After a reset the red body is at x 100, so Touch puts the blue one at x 120, level
            // with it, which the Drain test checks.
            game.Set("PLAYER_RIGH_X", game.Get<int>("PLAYER_LEFT_X") + 20);
            game.Set("PLAYER_RIGH_Y", game.Get<int>("PLAYER_LEFT_Y"));
        }

        static Color Pixel(Color[] screen, int x, int y)
        {
            // The buffer is row-major. For example, the centre point (960, 540) reads index 540 *
            // 1920 + 960 = 1037760.
            return screen[y * SCREEN_WIDTH + x];
        }

        [Fact]
        public void Start_FadesFor255Updates_IgnoringEnter_LoadsTheSoundsOnUpdate206_ThenShowsTheTitle()
        {
            using (TestGame game = new TestGame())
            {
                // RunOneFrame has already run the first update or so of the fade.
                game.Step(205 - (255 - game.Get<byte>("FADE_OFF_ALPHA")), Keys.Enter);
                // The fade starts at 255, so 255 - alpha updates have already run. Stepping the
                // rest brings the total to 205, and with Enter held all along, no song is loaded
                // yet.
                Assert.Null(game.Get<Song>("SoundTrack"));
                // The 206th update loads the soundtrack and both sound effects together.
                game.Step(1, Keys.Enter);
                Assert.NotNull(game.Get<Song>("SoundTrack"));
                Assert.NotNull(game.Get<SoundEffect>("se_crash_bone01"));
                Assert.NotNull(game.Get<SoundEffect>("SOUND_WINNER"));
                // 206 + 48 = 254 updates leave alpha at 1, and the 255th update takes it to 0.
                game.Step(48, Keys.Enter);
                Assert.Equal(1, game.Get<byte>("FADE_OFF_ALPHA"));
                game.Step(1, Keys.Enter);
                Assert.Equal(0, game.Get<byte>("FADE_OFF_ALPHA"));
                // When the fade ends, the game stays on the title with no round running and both
                // bodies alive.
                Assert.False(game.Get<bool>("GAME_IS_RUN"));
                Assert.True(game.Get<bool>("PLAYER_LEFT_LIVE") && game.Get<bool>("PLAYER_RIGHT_LIVE"));
                // The start volume of 0.06 is no step of the volume bar, so it snaps to 0.5.
                Assert.Equal(0.5f, MediaPlayer.Volume);
                // The white is gone and the GRAVITY logo of the title shows.
                Color logo = Pixel(game.Screen(), 900, 350);
                Assert.InRange(logo.R, 170, 200);
                Assert.InRange(logo.B, 195, 220);
            }
        }

        [Fact]
        public void StartRound_EnterOrPadStartStartsOnTheTitle_EnterNotOnTheWinScreen()
        {
            using (TestGame game = Title())
            {
                // Enter on the title starts a round, and the soundtrack is then playing.
                game.Step(1, Keys.Enter);
                Assert.True(game.Get<bool>("GAME_IS_RUN"));
                Assert.Equal(MediaState.Playing, MediaPlayer.State);

                // Marking the blue body dead makes the next update end the round.
                game.Set("PLAYER_RIGHT_LIVE", false);
                game.Step(1);
                Assert.False(game.Get<bool>("GAME_IS_RUN"));
                // Five updates of Enter on the win screen do not start another round.
                game.Step(5, Keys.Enter);
                Assert.False(game.Get<bool>("GAME_IS_RUN"));

                // Pad Start resets first, so it starts a round even from the win screen.
                game.StepPadStart(1);
                Assert.True(game.Get<bool>("GAME_IS_RUN"));
                Assert.True(game.Get<bool>("PLAYER_RIGHT_LIVE"));
            }
            // A fresh game checks that pad Start also starts a round straight from the title.
            using (TestGame game = Title())
            {
                game.StepPadStart(1);
                Assert.True(game.Get<bool>("GAME_IS_RUN"));
            }
        }

        [Fact]
        public void Steer_SpeedClimbsEverySecondUpdateUpToTheCap_ThenTheBodyCoasts()
        {
            using (TestGame game = Round())
            {
                // These starting positions are recorded to show that the steered bodies moved.
                int redX = game.Get<int>("PLAYER_LEFT_X");
                int blueX = game.Get<int>("PLAYER_RIGH_X");
                // The cap at size 100 is (600 - 100) / 40 = 12.
                for (int i = 1; i <= 14; i++)
                {
                    // Each pair of updates holds D for the red body and Left for the blue one, and
                    // each pair adds one to the speed. After pair i the speed is min(i, 12), so it
                    // reaches 12 at pair 12 and holds there through pair 14.
                    game.Step(2, Keys.D, Keys.Left);
                    Assert.Equal(Math.Min(i, 12), game.Get<byte>("PLAYER_LEFT_VEL"));
                    Assert.Equal(Math.Min(i, 12), game.Get<byte>("PLAYER_RIGH_VEL"));
                }
                Assert.True(game.Get<int>("PLAYER_LEFT_X") > redX);
                Assert.True(game.Get<int>("PLAYER_RIGH_X") < blueX);

                // With no key held, two updates lower the speed from 12 to 11, yet the body still
                // moves right.
                redX = game.Get<int>("PLAYER_LEFT_X");
                game.Step(2);
                Assert.Equal(11, game.Get<byte>("PLAYER_LEFT_VEL"));
                Assert.True(game.Get<int>("PLAYER_LEFT_X") > redX);
            }
        }

        [Fact]
        public void Stars_NeutronFeedsTheBodyAndRespawnsUsedUp_AntiMatterShrinksItAndRespawnsAt600()
        {
            using (TestGame game = Round())
            {
                // With the neutron star placed on the red body, one update moves one unit from the
                // star to the body: 100 becomes 101 and 200 becomes 199.
                game.Set("NEUTRON_X", game.Get<int>("PLAYER_LEFT_X"));
                game.Set("NEUTRON_Y", game.Get<int>("PLAYER_LEFT_Y"));
                game.Step(1);
                Assert.Equal(101, game.Get<int>("PLAYER_LEFT_DIM"));
                Assert.Equal(199, game.Get<int>("NEUTRON_DIM"));
                // At size 1 the next feed empties the star to 0, and the update after that puts it
                // back at 200.
                game.Set("NEUTRON_DIM", 1);
                game.Step(1);
                Assert.Equal(0, game.Get<int>("NEUTRON_DIM"));
                game.Step(1);
                Assert.Equal(200, game.Get<int>("NEUTRON_DIM"));
                // The star is parked again, away from the bodies.
                game.Set("NEUTRON_X", 300);
                game.Set("NEUTRON_Y", 950);

                // With the antimatter star on the blue body, one update shrinks the body from 100
                // to 99 and grows the star from 200 to 201.
                game.Set("ANTIMATERIA_X", game.Get<int>("PLAYER_RIGH_X"));
                game.Set("ANTIMATERIA_Y", game.Get<int>("PLAYER_RIGH_Y"));
                game.Step(1);
                Assert.Equal(99, game.Get<int>("PLAYER_RIGHT_DIM"));
                Assert.Equal(201, game.Get<int>("ANTIMATERIA_DIM"));
                // At 599 the star grows to 600 in one update, and the next update puts it back to
                // 200.
                game.Set("ANTIMATERIA_DIM", 599);
                game.Step(1);
                Assert.Equal(600, game.Get<int>("ANTIMATERIA_DIM"));
                game.Step(1);
                Assert.Equal(200, game.Get<int>("ANTIMATERIA_DIM"));
            }
        }

        [Fact]
        public void Drain_OnlyAStrictlyLargerBodyDrainsAndPullsTheSmaller_AndAsksForTheCrashSound()
        {
            using (TestGame game = Round())
            {
                // Bodies of equal size 100 do not drain each other. Over three updates the sizes
                // stay, blue stays at x 120 and no crash sound is asked for.
                Touch(game);
                game.Step(3);
                Assert.Equal(100, game.Get<int>("PLAYER_LEFT_DIM"));
                Assert.Equal(100, game.Get<int>("PLAYER_RIGHT_DIM"));
                Assert.Equal(120, game.Get<int>("PLAYER_RIGH_X"));
                Assert.False(game.Get<bool>("se_crash_bone01_PLAY_Begin"));

                // Red at 150 is now strictly larger. One update moves one unit from blue to red
                // and asks for the crash sound.
                game.Set("PLAYER_LEFT_DIM", 150);
                game.Step(1);
                Assert.Equal(151, game.Get<int>("PLAYER_LEFT_DIM"));
                Assert.Equal(99, game.Get<int>("PLAYER_RIGHT_DIM"));
                Assert.True(game.Get<bool>("se_crash_bone01_PLAY_Begin"));
                // Two more updates show the sound playing, and blue has been pulled left of 120.
                game.Step(2);
                Assert.True(game.Get<bool>("se_crash_bone01_Is_Playing"));
                Assert.True(game.Get<int>("PLAYER_RIGH_X") < 120);

                // The blue body, now the larger, drains the red one and pulls it to the right.
                int redX = game.Get<int>("PLAYER_LEFT_X");
                // With blue at 300 as the larger body, two updates grow it to 302 and pull red to
                // the right.
                game.Set("PLAYER_RIGHT_DIM", 300);
                game.Step(2);
                Assert.Equal(151, game.Get<int>("PLAYER_LEFT_DIM"));
                Assert.Equal(302, game.Get<int>("PLAYER_RIGHT_DIM"));
                Assert.True(game.Get<int>("PLAYER_LEFT_X") > redX);
            }
        }

        /// <summary>
        /// The loser is dead, the round is over, the winner sound is asked for and the winner's
        /// image fills the centre of the screen.
        /// </summary>
        static void AssertWon(TestGame game, string loserLive, Color image)
        {
            // The test names the loser's live flag and the colour expected at the centre pixel
            // (960, 540).
            Assert.False(game.Get<bool>(loserLive));
            Assert.False(game.Get<bool>("GAME_IS_RUN"));
            Assert.True(game.Get<bool>("SOUND_WINNER_PLAY_Begin"));
            Assert.Equal(image, Pixel(game.Screen(), 960, 540));
        }

        [Fact]
        public void Win_ABodyDrainedOrShrunkToDeathEndsTheRoundOnTheWinnersImage()
        {
            using (TestGame game = Round())
            {
                // The blue body at size 0 touches the larger red body, so one update ends the
                // round with red as the winner.
                Touch(game);
                game.Set("PLAYER_LEFT_DIM", 150);
                game.Set("PLAYER_RIGHT_DIM", 0);
                game.Step(1);
                // RED_WINS fills the centre of the screen.
                AssertWon(game, "PLAYER_RIGHT_LIVE", new Color(0xB0, 0x18, 0x18));
            }
            using (TestGame game = Round())
            {
                // The antimatter star is placed on a red body of size 0, so one update ends the
                // round with blue as the winner.
                game.Set("ANTIMATERIA_X", game.Get<int>("PLAYER_LEFT_X"));
                game.Set("ANTIMATERIA_Y", game.Get<int>("PLAYER_LEFT_Y"));
                game.Set("PLAYER_LEFT_DIM", 0);
                game.Step(1);
                AssertWon(game, "PLAYER_LEFT_LIVE", new Color(0x18, 0x30, 0xB0));
            }
        }

        [Fact]
        public void Pause_PFreezesTheRound_CContinues_ResetAndMuteStillAct()
        {
            using (TestGame game = Round())
            {
                // Four updates with D held give the red body some speed before P pauses the round.
                game.Step(4, Keys.D);
                game.Step(1, Keys.P);
                Assert.True(game.Get<bool>("GAME_IS_PAUSE"));
                // Each field is read boxed as an object. Assert.Equal compares the two arrays
                // element by element, so any of these values that moved during the ten paused
                // updates fails the test.
                string[] frozen = { "PLAYER_LEFT_X", "PLAYER_LEFT_VEL", "PLAYER_LEFT_WAVE_DIM", "PLAYER_LEFT_WAVE_ALPHA", "PLAYER_RIGHT_WAVE_DIM", "INDY_APLHA", "STAR_ANGLE" };
                object[] before = Array.ConvertAll(frozen, game.Get<object>);
                game.Step(10, Keys.D);
                Assert.Equal(before, Array.ConvertAll(frozen, game.Get<object>));

                // R still resets while paused, putting red back at x 100, and ten updates of M
                // still mute.
                game.Step(1, Keys.R);
                Assert.Equal(100, game.Get<int>("PLAYER_LEFT_X"));
                game.Step(10, Keys.M);
                Assert.True(game.Get<bool>("Is_Music_Volumen_Mute"));

                // C ends the pause, and D then moves red past 100 again.
                game.Step(1, Keys.C);
                Assert.False(game.Get<bool>("GAME_IS_PAUSE"));
                game.Step(2, Keys.D);
                Assert.True(game.Get<int>("PLAYER_LEFT_X") > 100);
            }
        }

        [Fact]
        public void Reset_RestoresBodiesAndStars_AndAfterAWinBringsBackTheTitle()
        {
            using (TestGame game = Round())
            {
                // The bodies are moved away from their starting places. R during a running round
                // puts them back, with red at x 100 and blue at y 490, and the round keeps
                // running.
                game.Set("PLAYER_LEFT_X", 700);
                game.Set("PLAYER_RIGH_Y", 200);
                game.Step(1, Keys.R);
                Assert.True(game.Get<bool>("GAME_IS_RUN"));
                Assert.Equal(100, game.Get<int>("PLAYER_LEFT_X"));
                Assert.Equal(490, game.Get<int>("PLAYER_RIGH_Y"));

                // Killing red ends the round after one update. The sizes and blue's position are
                // then scrambled before Escape.
                game.Set("PLAYER_LEFT_LIVE", false);
                game.Step(1);
                game.Set("PLAYER_LEFT_DIM", 0);
                game.Set("PLAYER_RIGHT_DIM", 400);
                game.Set("NEUTRON_DIM", 20);
                game.Set("ANTIMATERIA_DIM", 500);
                game.Set("PLAYER_RIGH_X", 900);
                // Escape on the win screen puts the sizes back to 100 and 200, moves blue to x
                // 1820, revives both bodies and returns to the title.
                game.Step(1, Keys.Escape);
                Assert.Equal(100, game.Get<int>("PLAYER_LEFT_DIM"));
                Assert.Equal(100, game.Get<int>("PLAYER_RIGHT_DIM"));
                Assert.Equal(200, game.Get<int>("NEUTRON_DIM"));
                Assert.Equal(200, game.Get<int>("ANTIMATERIA_DIM"));
                Assert.Equal(1820, game.Get<int>("PLAYER_RIGH_X"));
                Assert.True(game.Get<bool>("PLAYER_LEFT_LIVE") && game.Get<bool>("PLAYER_RIGHT_LIVE"));
                Assert.False(game.Get<bool>("GAME_IS_RUN"));

                // After that reset, Enter starts a round again, which it does not do on the win
                // screen.
                game.Step(1, Keys.Enter);
                Assert.True(game.Get<bool>("GAME_IS_RUN"));
            }
        }

        [Fact]
        public void Mute_MHeld10UpdatesSilencesSoundsAndMusic_HeldTo21UnmutesAgain()
        {
            using (TestGame game = Title())
            {
                // Nine updates of M leave the sound on, and the tenth mutes it.
                game.Step(9, Keys.M);
                Assert.False(game.Get<bool>("Is_Effect_Volumen_Mute"));
                game.Step(1, Keys.M);
                Assert.True(game.Get<bool>("Is_Effect_Volumen_Mute"));

                // A round started while muted does not leave the soundtrack playing.
                game.Step(1, Keys.Enter);
                Assert.True(game.Get<bool>("GAME_IS_RUN"));
                Assert.NotEqual(MediaState.Playing, MediaPlayer.State);
                game.Set("NEUTRON_Y", 950);
                game.Set("ANTIMATERIA_Y", 950);
                Touch(game);
                // The blue body at 1, touching the larger red body, is drained to 0 in one update.
                // No crash sound is asked for while muted.
                game.Set("PLAYER_LEFT_DIM", 150);
                game.Set("PLAYER_RIGHT_DIM", 1);
                game.Step(1);
                Assert.Equal(0, game.Get<int>("PLAYER_RIGHT_DIM"));
                Assert.False(game.Get<bool>("se_crash_bone01_PLAY_Begin"));
                // The update after blue reaches 0 ends the round, and no winner sound is asked
                // for.
                game.Step(1);
                Assert.False(game.Get<bool>("GAME_IS_RUN"));
                Assert.False(game.Get<bool>("SOUND_WINNER_PLAY_Begin"));

                // Eleven more updates with M held clear both mute flags.
                game.Step(11, Keys.M);
                Assert.False(game.Get<bool>("Is_Effect_Volumen_Mute"));
                Assert.False(game.Get<bool>("Is_Music_Volumen_Mute"));
            }
        }

        [Fact]
        public void MusicVolume_KeypadPlusAndMinusStepBy0Point1_ClampedAt1And0_AndTheBarFollows()
        {
            using (TestGame game = Title())
            {
                // One press of keypad plus raises the volume from the snapped start value of 0.5
                // to 0.6.
                game.Step(1, Keys.Add);
                Assert.Equal(0.6f, game.Get<float>("SOUND_TRACK_GGJ17_Volume"));
                // A held key steps every 12 updates.
                game.Step(12 * 5, Keys.Add);
                // Sixty updates give up to five steps, one more than the four from 0.6 to 1, so
                // the volume stops at 1.
                Assert.Equal(1f, MediaPlayer.Volume);
                // The bar string is read after a frame is drawn, so Screen is called first.
                game.Screen();
                Assert.Equal("- |||||||||| +", game.Get<string>("sPercetVolumen"));

                // 132 updates give up to eleven steps, one more than the ten from 1 down to 0, so
                // the volume stops at 0.
                game.Step(12 * 11, Keys.Subtract);
                Assert.Equal(0f, MediaPlayer.Volume);
                game.Screen();
                Assert.Equal("----------+", game.Get<string>("sPercetVolumen"));
            }
        }

        [Fact]
        public void DebugViews_THoldsTheHitboxes_XTheReadout_QAndEChangeItsRZ()
        {
            using (TestGame game = Round())
            {
                // The sampled points lie 40 up and 40 left of each body's position, taken after
                // five updates with no key held.
                game.Step(5);
                int redX = game.Get<int>("PLAYER_LEFT_X") - 40, redY = game.Get<int>("PLAYER_LEFT_Y") - 40;
                int blueX = game.Get<int>("PLAYER_RIGH_X") - 40, blueY = game.Get<int>("PLAYER_RIGH_Y") - 40;
                Color[] plain = game.Screen();
                // With T held, the red body's sampled point draws redder and the blue one's bluer
                // than in the plain frame.
                Color[] hitboxes = game.Screen(Keys.T);
                Assert.True(Pixel(hitboxes, redX, redY).R > Pixel(plain, redX, redY).R);
                Assert.True(Pixel(hitboxes, blueX, blueY).B > Pixel(plain, blueX, blueY).B);

                // With X held, more than 100 pixels change in the area from x 500 to 999 and y 500
                // to 599.
                Color[] readout = game.Screen(Keys.X);
                int changed = 0;
                for (int y = 500; y < 600; y++)
                    for (int x = 500; x < 1000; x++)
                        if (Pixel(readout, x, y) != Pixel(plain, x, y))
                            changed++;
                Assert.True(changed > 100);

                // Each update with E held adds one to ReSize and each with Q held takes one away:
                // three E updates give 3, then five Q updates give -2.
                game.Step(3, Keys.E);
                Assert.Equal(3, game.Get<int>("ReSize"));
                game.Step(5, Keys.Q);
                Assert.Equal(-2, game.Get<int>("ReSize"));
            }
        }
    }
}
