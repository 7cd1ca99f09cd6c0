/*
 * Plays a frame-by-frame animation by stepping through a list of textures at a fixed rate. The
 * public LoadContent turns frames per second into milliseconds per frame, then has the subclass
 * fill the texture list through its own LoadContent override. LoadContent must run before Update.
 * Update adds each tick's elapsed time and moves one frame forward once the interval is reached.
 * At the end of the list it either wraps to the start or stays on the last frame, depending on
 * Loop.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MonoGameUtilityLib.GraphicsSupport
{
    public abstract class AnimationSet
    {
        private bool _loop = true;

        protected List<Texture2D> _frames;
        public int _currentFrame;
        private double _elapsedMilliseconds;
        private float _millisecondsPerFrame;

        public Texture2D CurrentFrame { get; set; }
        public bool Loop { get { return _loop; } set { _loop=value; } }
        public int FrameCount { get { return _frames.Count; } }
        public float FPSTarget { get { return _millisecondsPerFrame; } }

        public void LoadContent(ContentManager contentManager,float framesPerSecond)
        {
            // 20 frames per second gives 50 ms.
            _millisecondsPerFrame = 1000.0f / framesPerSecond;
            _frames = new List<Texture2D>();
            this.LoadContent(contentManager,  _frames);
            // Throws if the subclass added no textures, because index 0 must exist.
            CurrentFrame = _frames[0];
        }
        abstract protected void LoadContent(ContentManager contentManager,List<Texture2D> Textures);

        public void Update(GameTime gameTime)
        {
            _elapsedMilliseconds = _elapsedMilliseconds + gameTime.ElapsedGameTime.TotalMilliseconds;
            if (_elapsedMilliseconds >= _millisecondsPerFrame)
            {
                _currentFrame++;
                // Resetting to zero drops any time past the interval, so at 50 ms per frame a 60
                // ms tick advances one frame and the extra 10 ms is lost.
                _elapsedMilliseconds = 0.0;
                if (_currentFrame >= _frames.Count)
                {
                    if (Loop)
                        _currentFrame = 0;
                    else
                        _currentFrame = _frames.Count - 1;
                }
            }
            CurrentFrame = _frames[_currentFrame];
        }
    }
}
