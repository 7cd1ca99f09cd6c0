using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MonoGameUtilityLib.ParticleSupport
{
    /// <summary>
    /// A particle engine will generate particles over time, culling them as needed.
    /// </summary>
    public abstract class ParticleEngine
    {
        #region Protected Vars ------------------
        /// <summary>
        /// Null until Initialize. GenerateNewParticle needs it, so Update with Enabled set fails
        /// before then.
        /// </summary>
        protected Random _random;
        protected List<Particle> _particles;
        protected List<Texture2D> _textures;
        #endregion ------------------------

        /// <summary>
        /// The location of the system.
        /// </summary>
        public Vector2 EmitterLocation { get;set; }

        /// <summary>
        /// How many particles are currently being generated.
        /// </summary>
        public int ParticleCount
        {
            get
            {
                if (_particles == null)
                    return 0;
                return _particles.Count;
            }
        }
        /// <summary>
        /// Should the engine spit out particles?
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Construct the object.
        /// </summary>
        public ParticleEngine()
        {
            // The empty lists let ParticleCount, Update and Draw run before Initialize and
            // LoadContent.
            _textures = new List<Texture2D>();
            _particles = new List<Particle>();
        }

        /// <summary>
        /// Initialize any required variables and objects.
        /// </summary>
        /// <param name="location"></param>
        /// <param name="random"></param>
        public virtual void Initialize(Vector2 location, Random random)
        {
            EmitterLocation = location;
            // Re-initializing discards every live particle.
            _particles = new List<Particle>();
            _random = random;
        }
        /// <summary>
        /// Load the textures for the particle engine. This is seperated so particle engines can have multiple textures.
        /// </summary>
        /// <param name="content"></param>
        /// <param name="textures"></param>
        protected abstract void LoadContent(ContentManager content, List<Texture2D> textures);

        /// <summary>
        /// Loads the context for use with the particle engine.
        /// </summary>
        /// <param name="content"></param>
        public void LoadContent(ContentManager content)
        {
            // Starts from an empty list. The subclass overload must add at least one texture
            // before particles are generated.
            _textures = new List<Texture2D>();
            LoadContent(content, _textures);
        } 

        #region Particle Generation ------------------
        /// <summary>
        /// Generate a new particle.
        /// </summary>
        /// <returns></returns>
        private Particle GenerateNewParticle()
        {
            // With no textures, Next(0) returns 0 and indexing the empty list throws
            // ArgumentOutOfRangeException.
            Texture2D texture = _textures[_random.Next(_textures.Count)];
            Vector2 position = EmitterLocation;
            Vector2 velocity = GetNewParticleVelocity();
            float angle = GetNewParticleAngle();
            float angularVelocity = GetNewParticleAngularVelocity();
            Color color = GetNewParticleColour();
            float size = GetNewParticleSize();
            int lifetime = GetNewParticleLifeTime();

            return new Particle(texture, position, velocity, angle, angularVelocity, color, size, lifetime);
        }

        /// <summary>
        /// Generate a random velocity.
        /// </summary>
        /// <returns></returns>
        protected virtual Vector2 GetNewParticleVelocity()
        {
            // The upper bound is exclusive, so each component is -50 to 49 units per second.
            return new Vector2(_random.Next(-50, 50), _random.Next(-50, 50));
        }
        /// <summary>
        /// Get the beginning angle of the particle.
        /// </summary>
        /// <returns></returns>
        protected virtual float GetNewParticleAngle()
        {
            return 0;
        }
        /// <summary>
        /// Generates a random angular velocity.
        /// </summary>
        /// <returns></returns>
        protected virtual float GetNewParticleAngularVelocity()
        {
            // Particle.Update applies this per millisecond, giving 0 to 2π radians per
            // millisecond.
            return (float)GetRandomNumber(0f, MathHelper.TwoPi);
        }
        /// <summary>
        /// Generate a random color.
        /// </summary>
        /// <returns></returns>
        protected virtual Color GetNewParticleColour()
        {
            // Each channel is in [0, 1); this constructor leaves alpha fully opaque.
            return new Color(((float)_random.NextDouble()), ((float)_random.NextDouble()), ((float)_random.NextDouble()));
        }
        /// <summary>
        /// Generate a random size.
        /// </summary>
        /// <returns></returns>
        protected virtual float GetNewParticleSize()
        {
            // Whole sizes from 2 to 6.
            return _random.Next(2, 7);
        }
        /// <summary>
        /// Generate random lifetime.
        /// </summary>
        /// <returns></returns>
        protected virtual int GetNewParticleLifeTime()
        {
            // 500 to 1499 milliseconds.
            return 500 + _random.Next(1000);
        }
        /// <summary>
        /// Specifies how many particles to be generated per tick from the base.
        /// </summary>
        /// <returns></returns>
        protected virtual int TotalParticlesPerTick()
        {
            // This count is per Update call, so the emission rate follows the frame rate. 10 per
            // frame at 60 frames per second is 600 per second.
            return 10;
        }
        #endregion --------------

        #region Base Functionality ------------------
        /// <summary>
        /// Updates the particles.
        /// </summary>
        /// <param name="gameTime"></param>
        public void Update(GameTime gameTime)
        {
            var particleCount = TotalParticlesPerTick();

            if (Enabled)
            {
                for (int i = 0; i < particleCount; i++)
                {
                    _particles.Add(GenerateNewParticle());
                }
            }

            // New particles are updated in the same call that adds them, so they move and age one
            // frame before their first Draw.
            for (int particle = 0; particle < _particles.Count; particle++)
            {
                _particles[particle].Update(gameTime);

                if (_particles[particle].LifeTime <= 0)
                {
                    _particles.RemoveAt(particle);
                    // Step back so the particle that RemoveAt shifted into this index is not
                    // skipped.
                    particle--;
                }
            }
        }

        /// <summary>
        /// Draws the particles with the selected camera.
        /// </summary>
        /// <param name="spriteBatch"></param>
        /// <param name="camera"></param>
        public void Draw(SpriteBatch spriteBatch, Camera camera)
        {
            for (int particle = 0; particle < _particles.Count; particle++)
            {
                _particles[particle].Draw(spriteBatch, camera);
            }
        }
        /// <summary>
        /// Generates a random number.
        /// </summary>
        /// <param name="minimum"></param>
        /// <param name="maximum"></param>
        /// <returns></returns>
        public double GetRandomNumber(double minimum, double maximum)
        {
            // The result lies in [minimum, maximum), since NextDouble never returns 1.
            return _random.NextDouble() * (maximum - minimum) + minimum;
        } 
        #endregion ----------
    }
}
