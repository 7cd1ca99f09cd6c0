using System;

using Microsoft.Xna.Framework;

namespace MonoGameUtilityLib.Timers
{
    /// <summary>
    /// A timer that chooses a random length of time between a minimum and maximum time before activating.
    /// </summary>
    public class RandomTimer : FixedTimer
    {
        #region Private Vars ----------------
        private int _minimumTime;
        private int _maxTime;
        private Random _random;
        #endregion ------------------

        #region Constructors -------------
        /// <summary>
        /// Constructs a Random Timer.
        /// </summary>
        /// <param name="minimumTime">Minimum length of time for the timer.</param>
        /// <param name="maxTime">Maximum length of time for the timer.</param>
        /// <param name="start">Does the timer automatically start firing (as true).</param>
        public RandomTimer(int minimumTime, int maxTime, bool start = true, Random random = null)
        {
            _minimumTime = minimumTime;
            _maxTime = maxTime;
            // Set directly because the base parameterless constructor leaves the timer disabled.
            _enabled = start;
            // Pass one shared Random when creating several timers at once. Separately seeded
            // instances created together can produce identical sequences.
            if (random == null)
            {
                random = new Random();
            }
            _random = random;
            TickTime = GetNextRandomTime();
        }
        #endregion ----------------

        /// <summary>
        /// Tick the timer, and check for activation.
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Update(GameTime gameTime)
        {
            Tick = false;
            if (!_enabled)
            {
                _elapsedTime = 0;
                return;
            }
            else
            {
                _elapsedTime += gameTime.ElapsedGameTime.TotalMilliseconds;
                if (_elapsedTime >= TickTime)
                {
                    Tick = true;
                    _elapsedTime = 0;
                    // A fresh interval is drawn after every tick, so consecutive gaps differ.
                    TickTime = GetNextRandomTime();
                }
            }
        }
        /// <summary>
        /// Get a random time between the minimum and maximum.
        /// </summary>
        /// <returns></returns>
        private int GetNextRandomTime()
        {
            // The upper bound of Random.Next is exclusive, so min 100 and max 500 return 101 to
            // 500. A min equal to max always gives max; a min greater than max throws
            // ArgumentOutOfRangeException.
            return _maxTime - _random.Next(0, _maxTime - _minimumTime);
        }
    }
}
