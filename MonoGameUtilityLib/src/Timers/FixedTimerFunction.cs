using System;

using Microsoft.Xna.Framework;

namespace MonoGameUtilityLib.Timers
{
    /// <summary>
    /// A timer that can repeatedly or singularly activate a function after a certain amount of time.
    /// </summary>
    public class FixedTimerFunction
    {
        #region Protected Vars ------------
        /// <summary>
        /// Fixed at construction; nothing here changes it.
        /// </summary>
        private int _tickTime;
        protected double _elapsedTime;
        protected bool _enabled;
        #endregion -----------------

        #region Delegate ---------------
        public delegate void InvokeDelegate();
        #endregion --------------------

        #region Private Vars -------------
        private InvokeDelegate _tickFunction;
        private bool _repeat;
        #endregion ------------------

        #region Properties -----------------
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
        /// <summary>
        /// Construct a new timer that invokes the function after the specified amount of time.
        /// </summary>
        /// <param name="milliseconds">Time to pass in milliseconds before invokving the delegate.</param>
        /// <param name="repeat">Will the function repeat or be called only once.</param>
        /// <param name="function">The function to be invoked.</param>
        public FixedTimerFunction(int milliseconds, bool repeat, InvokeDelegate function)
        {
            _tickTime = milliseconds;
            // function must not be null, because it is invoked directly when the interval elapses.
            _tickFunction = function;
            Enabled = true;
            _repeat = repeat;
        }
        #endregion -------------------------

        /// <summary>
        /// Tick the timer, and check for activation.
        /// </summary>
        /// <param name="gameTime"></param>
        public virtual void Update(GameTime gameTime)
        {
            if (!_enabled)
            {
                _elapsedTime = 0;
                return;
            }
            else
            {
                _elapsedTime += gameTime.ElapsedGameTime.TotalMilliseconds;
                if (_elapsedTime >= _tickTime)
                {
                    // State is settled before the callback runs. A one-shot timer keeps its
                    // elapsed time until an Update sees it disabled. Re-enabling it inside the
                    // callback therefore fires it again on the next Update, unless
                    // ResetElapsedTime is called.
                    if (_repeat)
                    {
                        // Overshoot is dropped here, as in FixedTimer.
                        _elapsedTime = 0;
                    }
                    else
                    {
                        _enabled = false;
                    }
                    _tickFunction.Invoke();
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
