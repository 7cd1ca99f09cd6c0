/*
 * A falling obstacle that can be broken: once Broken is set, the next Update swaps in
 * BrokenTexture and starts a one-shot timer, and when the timer ticks the obstacle is flagged for
 * removal. LoadContent must run before Update, since it creates the timer.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using MonoGameUtilityLib.Timers;

namespace DoggyDash.Classes.Obstacles
{
    class BreakableObstacle : BaseObstacle
    {
        public bool Broken
        {
            get;
            set;
        }    

        private int _brokenLifeTime = 400;
        public Texture2D BrokenTexture { get; set; }

        public int BrokenLifeTime
        {
            get { return _brokenLifeTime; }
            set { _brokenLifeTime = value; }
        }

        protected FixedTimer BrokeTimer;

        /// <summary>
        /// The timer is built from _brokenLifeTime here, so BrokenLifeTime only takes effect if set
        /// before LoadContent.
        /// </summary>
        public override void LoadContent(ContentManager content)
        {
            base.LoadContent(content);
            BrokeTimer = new FixedTimer(_brokenLifeTime, false);
        }

        public override void Update(GameTime gameTime)
        {
            // Checking Enabled makes the texture swap and timer start happen once, on the first
            // Update after Broken is set.
            if (Broken && !BrokeTimer.Enabled)
            {
                BrokeTimer.Enabled = true;
                ObstacleTexture = BrokenTexture;
            }
            BrokeTimer.Update(gameTime);
            if (BrokeTimer.Tick)
            {
                Dispose = true;
            }

            // Called after the break handling, so a broken obstacle keeps falling until disposed.
            base.Update(gameTime);
        }
    }
}
