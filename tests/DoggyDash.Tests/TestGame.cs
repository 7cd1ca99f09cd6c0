using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DoggyDash.Tests
{
    /// <summary>
    /// The real game, on one thread of its own (its GL context belongs to that thread), stepped
    /// with frame times that the test chooses. Touches go into TouchPanel as the stand-in in
    /// stubs/ puts them there.
    /// </summary>
    public class TestGame : DoggyDash
    {
        private static readonly BlockingCollection<Action> _work = new BlockingCollection<Action>();
        private static readonly MethodInfo _addEvent = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.Static | BindingFlags.NonPublic, null,
            new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2), typeof(bool) }, null);
        private static TestGame _game;
        private TimeSpan _totalTime;

        public static eGameStates StateAfterBoot { get; private set; }

        static TestGame()
        {
            // The save goes to a not-yet-made folder of the tests' own, and telemetry to a closed port.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Directory.CreateTempSubdirectory().FullName, "share"));
            ContentKeys.TelemetryUrl = "http://127.0.0.1:9/";
            new Thread(() =>
            {
                foreach (Action action in _work.GetConsumingEnumerable())
                {
                    action();
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Runs the action on the game's thread, booting the game the first time.
        /// </summary>
        public static void Run(Action<TestGame> action)
        {
            Exception error = null;
            var done = new ManualResetEventSlim();
            _work.Add(() =>
            {
                try
                {
                    if (_game == null)
                    {
                        _game = new TestGame();
                        _game.RunOneFrame();
                        StateAfterBoot = _game.GameState;
                    }
                    action(_game);
                }
                catch (Exception e)
                {
                    error = e;
                }
                done.Set();
            });
            done.Wait();
            if (error != null)
            {
                ExceptionDispatchInfo.Throw(error);
            }
        }

        /// <summary>
        /// Updates and draws the given number of frames of the given length.
        /// </summary>
        public void Step(double milliseconds, int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                var elapsed = TimeSpan.FromMilliseconds(milliseconds);
                _totalTime += elapsed;
                var gameTime = new GameTime(_totalTime, elapsed);
                Update(gameTime);
                Draw(gameTime);
            }
        }

        /// <summary>
        /// Steps the frames and counts the graphics resources made in them and not released.
        /// </summary>
        public int ResourcesKeptOver(int frames)
        {
            // Older resources left to the finalizer go first, so that none of them leave the
            // device's list during these frames.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            var resources = Field<List<WeakReference>>(GraphicsDevice, "_resources");
            int before = resources.Count;
            Step(16, frames);
            return resources.Count - before;
        }

        public static void Touch(TouchLocationState state, float x, float y)
        {
            _addEvent.Invoke(null, new object[] { 1, state, new Vector2(x, y), false });
        }

        /// <summary>
        /// A finger pressed and lifted at a pixel, a frame each.
        /// </summary>
        public void Tap(float x, float y)
        {
            Touch(TouchLocationState.Pressed, x, y);
            Step(16);
            Touch(TouchLocationState.Released, x, y);
            Step(16);
        }

        /// <summary>
        /// A new run begins, as the play button begins it.
        /// </summary>
        public void StartRun()
        {
            ResetGame();
            GameState = eGameStates.Playing;
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }
    }
}
