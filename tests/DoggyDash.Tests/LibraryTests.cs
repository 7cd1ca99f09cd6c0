/*
 * Tests for the utility library's timers, float rectangles, centring panel and label, a particle
 * engine, a frame animation, a touch button and the font handler. Timer and rectangle tests build
 * their objects directly and drive them with hand-made GameTime values from Elapsed. Each test
 * that needs a graphics device, content or the shared camera runs inside TestGame.Run, which runs
 * the lambda on the game's own thread and boots the game first if it has not yet been booted.
 * Touch tests push finger events with TestGame.Touch and call TouchSupporter.Me.Update before the
 * button reads them.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using MonoGameUtilityLib;
using MonoGameUtilityLib.GraphicsSupport;
using MonoGameUtilityLib.InputSupport;
using MonoGameUtilityLib.MenuSupport;
using MonoGameUtilityLib.Timers;
using DoggyDash.Classes.ParticleEffects;
using Xunit;

namespace DoggyDash.Tests
{
    public class LibraryTests
    {
        /// <summary>
        /// Only the elapsed part carries the given length, and total game time is zero on every
        /// call, so a test can set each frame's length independently.
        /// </summary>
        private static GameTime Elapsed(double milliseconds)
        {
            return new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(milliseconds));
        }

        [Fact]
        public void FixedTimerTicksOncePerIntervalDropsTheOvershootAndRestartsWhenDisabled()
        {
            // Traced in milliseconds: 60 is short of 100, and the next 60 reaches 120 and ticks.
            // The 90 that follows is expected not to tick, so the 20 ms overshoot is dropped; had
            // it been kept, 20 + 90 = 110 would tick.
            var timer = new FixedTimer(100);
            timer.Update(Elapsed(60));
            Assert.False(timer.Tick);
            timer.Update(Elapsed(60));
            Assert.True(timer.Tick);
            timer.Update(Elapsed(90));
            Assert.False(timer.Tick);

            // The count stood at 90 before disabling, so a mere pause would reach 150 on the next
            // 60 ms and tick. The expected false therefore relies on disabling restarting the
            // count from zero.
            timer.Enabled = false;
            timer.Update(Elapsed(60));
            timer.Enabled = true;
            timer.Update(Elapsed(60));
            Assert.False(timer.Tick);
        }

        [Fact]
        public void FixedTimerFunctionFiresOnceOrRepeats()
        {
            int once = 0, repeated = 0;
            // Each of the three 100 ms updates reaches the interval exactly. The non-repeating
            // timer runs its action on the first update and then stays quiet, while the repeating
            // one runs on all three.
            var oneShot = new FixedTimerFunction(100, false, () => once++);
            var repeat = new FixedTimerFunction(100, true, () => repeated++);
            for (int i = 0; i < 3; i++)
            {
                oneShot.Update(Elapsed(100));
                repeat.Update(Elapsed(100));
            }
            Assert.Equal(1, once);
            Assert.Equal(3, repeated);
        }

        [Fact]
        public void RandomTimerTicksWithinItsRange()
        {
            // The fixed seed makes the drawn gaps reproducible. TickTime is read afresh each
            // round; one millisecond short of it must not tick and the final millisecond must, and
            // 500 rounds check that every gap stays within 100 to 500 inclusive.
            var timer = new RandomTimer(100, 500, true, new Random(3));
            for (int i = 0; i < 500; i++)
            {
                int gap = timer.TickTime;
                Assert.InRange(gap, 100, 500);
                timer.Update(Elapsed(gap - 1));
                Assert.False(timer.Tick);
                timer.Update(Elapsed(1));
                Assert.True(timer.Tick);
            }
        }

        [Fact]
        public void RectanglesSharingAnEdgeDoNotIntersectButContainTheirEdges()
        {
            // For a 10 by 10 rectangle at the origin, a neighbour overlapping by one unit at (9,
            // 9) intersects, but one starting at x = 10 only touches the edge and does not.
            // Contains counts the corner (10, 10) as inside and 10.1 as outside, so containment
            // includes the edge while intersection does not.
            var rect = new RectangleF(0, 0, 10, 10);
            Assert.True(rect.Intersects(new RectangleF(9, 9, 10, 10)));
            Assert.False(rect.Intersects(new RectangleF(10, 0, 10, 10)));
            Assert.True(rect.Contains(new Vector2(10, 10)));
            Assert.False(rect.Contains(new Vector2(10.1f, 5)));
        }

        [Fact]
        public void PanelsAndLabelsCentre()
        {
            TestGame.Run(game =>
            {
                // A 100-wide panel on the 480-wide screen sits at (480 - 100) / 2 = 190. Resizing
                // to 300 gives (480 - 300) / 2 = 90, so setting Size is expected to re-centre the
                // panel.
                var panel = new CenterPanel(480, 10, new Vector2(100, 50), 2, Color.White, Color.Black, game.GraphicsDevice);
                Assert.Equal(190, panel.Position.X);
                panel.Size = new Vector2(300, 50);
                Assert.Equal(90, panel.Position.X);

                var label = new Label("Score", new Vector2(0, 30), DoggyDash.fontHandler.MediumFont);
                // The expected X is 240, which is both the panel's centre (90 + 300 / 2) and the
                // screen's, minus half the measured text width. The label's own Y of 30 is kept.
                label.CenterOnPanel(panel);
                Assert.Equal(240 - label.MeasureLabel().X / 2, label.Position.X);
                Assert.Equal(30, label.Position.Y);
            });
        }

        [Fact]
        public void ParticleEngineDropsParticlesWhoseLifetimeRanOut()
        {
            TestGame.Run(game =>
            {
                // The engine is enabled for a single 16 ms frame and then disabled. Ten particles
                // are expected alive 500 ms later and none after 100 ms more, so their lifetime
                // ends between those two points and no new ones appear while disabled.
                var engine = new SuperDogGoldenPickupEngine();
                engine.Initialize(Vector2.Zero, new Random(1));
                engine.LoadContent(game.Content);
                engine.Enabled = true;
                engine.Update(Elapsed(16));
                engine.Enabled = false;
                engine.Update(Elapsed(500));
                Assert.Equal(10, engine.ParticleCount);
                engine.Update(Elapsed(100));
                Assert.Equal(0, engine.ParticleCount);
            });
        }

        /// <summary>
        /// The three frames are existing UI textures added in a fixed order. Because the content
        /// manager returns the same instance for a repeated load, tests can compare the current
        /// frame by reference.
        /// </summary>
        private class ThreeFrames : AnimationSet
        {
            protected override void LoadContent(ContentManager contentManager, List<Texture2D> Textures)
            {
                foreach (string name in new[] { "UI/PlayButton", "UI/button_help", "UI/button_mute" })
                {
                    Textures.Add(contentManager.Load<Texture2D>(name));
                }
            }
        }

        [Fact]
        public void AnimationLoopsOrHoldsItsLastFrame()
        {
            TestGame.Run(game =>
            {
                foreach (bool loop in new[] { true, false })
                {
                    var animation = new ThreeFrames { Loop = loop };
                    // After three 100 ms updates, a looping set is expected to be back on its
                    // first frame, while a non-looping one holds its third and last frame.
                    animation.LoadContent(game.Content, 10);
                    for (int i = 0; i < 3; i++)
                    {
                        animation.Update(Elapsed(100));
                    }
                    string expected = loop ? "UI/PlayButton" : "UI/button_mute";
                    Assert.Same(game.Content.Load<Texture2D>(expected), animation.CurrentFrame);
                }
            });
        }

        [Fact]
        public void TouchImageButtonPressesOnAReleaseInsideIt()
        {
            TestGame.Run(game =>
            {
                int presses = 0;
                // Each tap is a press frame and then a release frame, and TouchSupporter.Me.Update
                // runs before the button's own Update each time. The count is expected to reach
                // one after the tap at x = 200 and stay at one after the tap at x = 20, so only
                // the first release falls inside the button.
                var button = new TouchImageButton(DoggyDash.Camera, new Vector2(50, 50)) { Position = new Vector2(100, 100), PressFunction = b => presses++ };
                foreach (var (x, expected) in new[] { (200f, 1), (20f, 1) })
                {
                    TestGame.Touch(TouchLocationState.Pressed, x, 200);
                    TouchSupporter.Me.Update();
                    button.Update(Elapsed(16));
                    TestGame.Touch(TouchLocationState.Released, x, 200);
                    TouchSupporter.Me.Update();
                    button.Update(Elapsed(16));
                    Assert.Equal(expected, presses);
                }
            });
        }

        [Fact]
        public void FontHandlerPicksSizesByScreenWidth()
        {
            TestGame.Run(game =>
            {
                var device = game.GraphicsDevice;
                // On the boot viewport, the handler is expected to choose the 16 and 48 point
                // fonts for its small and large sizes.
                var fonts = new MobileFontHandler(game.Content, device);
                Assert.Same(game.Content.Load<SpriteFont>("Fonts/Segoe_16"), fonts.SmallFont);
                Assert.Same(game.Content.Load<SpriteFont>("Fonts/Segoe_48"), fonts.LargeFont);

                var viewport = device.Viewport;
                // The viewport is widened to 1000 only for RefreshFonts and then restored, so
                // later tests on the shared game still see the boot size. The wider screen is
                // expected to move the small, medium and large fonts to 32, 48 and 64.
                device.Viewport = new Viewport(0, 0, 1000, 800);
                fonts.RefreshFonts(game.Content, device);
                device.Viewport = viewport;
                Assert.Same(game.Content.Load<SpriteFont>("Fonts/Segoe_32"), fonts.SmallFont);
                Assert.Same(game.Content.Load<SpriteFont>("Fonts/Segoe_48"), fonts.MediumFont);
                Assert.Same(game.Content.Load<SpriteFont>("Fonts/Segoe_64"), fonts.LargeFont);
            });
        }
    }
}
