/*
 * Tests for lane placement, the dog's movement, pickups, breakable obstacles, scene changes and
 * world spawning, all run on the shared booted game through TestGame.Run. Most tests start a run
 * with StartRun and then drive whole update-and-draw frames with Step. Drop clears the world,
 * places one loaded obstacle on the dog and steps a 16 ms frame, so the collision is handled in
 * that frame. Because the game's static score, lives and background carry over between tests, a
 * test that moves the background scene forward resets it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using DoggyDash.Classes;
using DoggyDash.Classes.Obstacles;
using Xunit;

namespace DoggyDash.Tests
{
    public class WorldTests
    {
        [Fact]
        public void ObstaclesCentreInTheirLanesAndCollideOnlyThere()
        {
            TestGame.Run(game =>
            {
                // A crate centred in lane 2 is expected at pixel x 240 on the camera.
                var middle = new Crate { Lane = 2 };
                middle.CenterInLane();
                Assert.Equal(240, DoggyDash.Camera.ComputeWorldAreaToPixelRectangle(middle.Position, middle.Size, false).X);

                // A crate moved 40 units down in the same lane still overlaps the first one, while
                // a crate in lane 3 does not, so collision stays within a lane.
                var below = new Crate { Lane = 2 };
                below.CenterInLane();
                below.Position += new Vector2(0, 40);
                var right = new Crate { Lane = 3 };
                right.CenterInLane();
                Assert.True(middle.CollisionAreaF.Intersects(below.CollisionAreaF));
                Assert.False(middle.CollisionAreaF.Intersects(right.CollisionAreaF));
            });
        }

        [Fact]
        public void TheDogRunsToATouchedLaneCollectsPickupsAndBreaksOnACrate()
        {
            TestGame.Run(game =>
            {
                game.StartRun();
                // A touch at x = 400 is expected to send the dog to lane 3. The world is cleared
                // before each of the next 60 frames (960 ms), so nothing spawned can hit the dog
                // before it settles on Lane3X.
                TestGame.Touch(TouchLocationState.Pressed, 400, 300);
                game.Step(16);
                TestGame.Touch(TouchLocationState.Released, 400, 300);
                for (int i = 0; i < 60; i++)
                {
                    game._world.WorldObjects.Clear();
                    game.Step(16);
                }
                Assert.Equal(Constants.Lane3X, game._superDog.Position.X);

                // A plain pickup adds 1 to the score and a gold one adds 5, taking it from 1 to 6.
                // Only the gold one is counted in the run's GoldenPickups.
                Drop(game, new Pickup());
                Assert.Equal(1, DoggyDash.Score);
                Drop(game, new GoldPickup());
                Assert.Equal(6, DoggyDash.Score);
                Assert.Equal(1, DoggyDash.PlayThroughTelemetry.GoldenPickups);

                GameTests.EndRunWithACrate(game);
                Assert.Equal(DoggyDash.eGameStates.ScoreMenu, game.GameState);
                Assert.Equal("Crate", DoggyDash.PlayThroughTelemetry.KilledBy);
            });
        }

        [Fact]
        public void DogMovementRules()
        {
            TestGame.Run(game =>
            {
                game.StartRun();
                var dog = game._superDog;

                // A touch in its own lane does nothing.
                TestGame.Touch(TouchLocationState.Pressed, 240, 300);
                game.Step(16);
                TestGame.Touch(TouchLocationState.Released, 240, 300);
                game.Step(16);
                Assert.Equal(2, dog.Lane);
                Assert.Equal(Constants.Lane2X, dog.Position.X);

                // It runs at SUPER_DOG_SPEED and snaps on within SUPER_DOG_SNAP_DISTANCE.
                dog.Lane = 3;
                dog.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(100)));
                // Moving 30 units in 100 ms means 300 units per second. Placed half a unit short
                // of lane 3, the dog would move only 0.3 units in 1 ms, so landing exactly on
                // Lane3X relies on the snap.
                Assert.Equal(Constants.Lane2X + 30, dog.Position.X);
                dog.Position = new Vector2(Constants.Lane3X - 0.5f, dog.Position.Y);
                dog.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(1)));
                Assert.Equal(Constants.Lane3X, dog.Position.X);
            });
        }

        [Fact]
        public void ABrokenObstacleIsNotHitAgainStillDrawsAndGoesAfter400Ms()
        {
            TestGame.Run(game =>
            {
                // For each breakable kind, lives go from 5 to 4 on the hit frame. The next 20
                // frames of 16 ms (320 ms, under 400) cost no further life and leave the obstacle
                // in the world. The following 100 ms frame passes the 400 ms mark and is expected
                // to remove it.
                foreach (BreakableObstacle obstacle in new BreakableObstacle[] { new Crate(), new Asteroid() })
                {
                    game.StartRun();
                    DoggyDash.Lives = 5;
                    Drop(game, obstacle);
                    Assert.True(obstacle.Broken);
                    Assert.Equal(4, DoggyDash.Lives);
                    game.Step(16, 20);
                    Assert.Equal(4, DoggyDash.Lives);
                    Assert.Contains(obstacle, game._world.WorldObjects);
                    game.Step(100);
                    Assert.DoesNotContain(obstacle, game._world.WorldObjects);
                }
            });
        }

        [Fact]
        public void ScenesChangeEvery20SecondsOfPlayAndRaiseTheDropSpeed()
        {
            TestGame.Run(game =>
            {
                game.StartRun();
                // A large life count keeps the run alive through 80 seconds of frames that nothing
                // steers.
                DoggyDash.Lives = 100;
                // Two 10 s frames reach 20 s, giving Plane1 and a target speed of 325. Reaching 40
                // s gives Space1 and 375, and a further 40 s still leaves 375, so the target stops
                // rising after the space scene.
                game.Step(10000, 2);
                Assert.Equal(BackgroundScene.SceneType.Plane1, DoggyDash._background.CurrentSceneType);
                Assert.Equal(325, game._world.TargetDropSpeed);
                game.Step(10000, 2);
                Assert.Equal(BackgroundScene.SceneType.Space1, DoggyDash._background.CurrentSceneType);
                Assert.Equal(375, game._world.TargetDropSpeed);
                game.Step(10000, 4);
                Assert.Equal(375, game._world.TargetDropSpeed);

                game.ResetGame();
                Assert.Equal(BackgroundScene.SceneType.Ground1, DoggyDash._background.CurrentSceneType);
            });
        }

        [Fact]
        public void WorldSpawnsTheSceneHazardsAndEasesItsSpeed()
        {
            TestGame.Run(game =>
            {
                var expected = new Dictionary<BackgroundScene.SceneType, Type[]>
                {
                    [BackgroundScene.SceneType.Ground1] = new[] { typeof(Crate) },
                    [BackgroundScene.SceneType.Plane1] = new[] { typeof(AeroplaneDebris), typeof(Crate) },
                    [BackgroundScene.SceneType.Space1] = new[] { typeof(Asteroid), typeof(AsteroidSlipStream) },
                };
                // The background starts at its first scene. Each pass builds a fresh World, runs
                // 300 frames of 600 ms and gathers the type names of every non-pickup object,
                // which must equal the expected types exactly. The names are listed alphabetically
                // to match the SortedSet's order. A 20 s background update then moves on to the
                // next scene.
                DoggyDash._background.Reset();
                foreach (var scene in expected)
                {
                    var world = new World();
                    world.LoadContent(game.Content);
                    var hazards = new SortedSet<string>();
                    for (int i = 0; i < 300; i++)
                    {
                        world.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(600)));
                        hazards.UnionWith(world.WorldObjects.Where(o => !(o is Pickup)).Select(o => o.GetType().Name));
                    }
                    Assert.Equal(scene.Value.Select(t => t.Name), hazards);
                    DoggyDash._background.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(20000)));
                }

                // With a target of 305, one second is expected to reach only 290, so the speed
                // eases rather than jumping. When the target drops to 200, a single 16 ms frame is
                // expected to land on 200 at once.
                var eased = new World { TargetDropSpeed = 305 };
                eased.LoadContent(game.Content);
                eased.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1)));
                Assert.Equal(290, eased.DropSpeed);
                eased.TargetDropSpeed = 200;
                eased.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16)));
                Assert.Equal(200, eased.DropSpeed);
                // The background is reset so that later tests start from the first scene again.
                DoggyDash._background.Reset();
            });
        }

        /// <summary>
        /// Puts the obstacle on the dog and runs one frame.
        /// </summary>
        private static void Drop(TestGame game, BaseObstacle obstacle)
        {
            // Clearing first leaves this obstacle as the only object the dog can meet in the
            // frame.
            game._world.WorldObjects.Clear();
            obstacle.LoadContent(game.Content);
            obstacle.Position = game._superDog.Position;
            game._world.WorldObjects.Add(obstacle);
            game.Step(16);
        }
    }
}
