using Microsoft.Xna.Framework;

namespace MonoGameUtilityLib.Timers
{
    /// <summary>
    /// A timer that returns true when the specified amount of time has passed.
    /// </summary>
    public class FixedTimer
    {
        #region Protected Vars ------------
        protected double _elapsedTime;
        protected bool _enabled;
        #endregion -----------------

        #region Properties -----------------
        /// <summary>
        /// True only for the one Update call in which the interval ran out; the next call clears
        /// it.
        /// </summary>
        public bool Tick { get; set; }
        /// <summary>
        /// The time in milliseconds to wait before returning true.
        /// </summary>
        public int TickTime { get; set; }
        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set 
            {
                _enabled = value; 
            }
        }
        #endregion ------------------

        #region Constructor ----------------------
        public FixedTimer(int milliseconds, bool enabled = true)
        {
            TickTime = milliseconds;
            Enabled = enabled;
        }
        /// <summary>
        /// Leaves TickTime at 0 and the timer disabled; derived classes set both themselves.
        /// </summary>
        public FixedTimer()
        {
            //This only exists so we can "overload" it in other classes.
        }
        #endregion -------------------------

        /// <summary>
        /// Tick the timer, and set Tick value to true if the time has elapsed.
        /// </summary>
        /// <param name="gameTime"></param>
        public virtual void Update(GameTime gameTime)
        {
            Tick = false;
            if (!_enabled)
            {
                // Disabling restarts the interval, so re-enabling always counts a full TickTime.
                _elapsedTime = 0;
                return;
            }
            else
            {
                _elapsedTime += gameTime.ElapsedGameTime.TotalMilliseconds;
                if (_elapsedTime >= TickTime)
                {
                    Tick = true;
                    // This resets to zero rather than subtracting TickTime, so overshoot is
                    // dropped and at most one tick happens per Update. With TickTime 100 and 16.7
                    // ms frames, it fires after 7 frames, about 117 ms.
                    _elapsedTime = 0;
                }
            }
        }
        /// <summary>
        /// Resets the timer back to zero.
        /// </summary>
        public void ResetElapsedTime()
        {
            _elapsedTime = 0;
        }
    }
}
