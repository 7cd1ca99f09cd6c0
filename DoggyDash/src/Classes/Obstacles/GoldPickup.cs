/*
 * A pickup that falls at its own fixed speed and trails gold star particles. It ignores speed
 * changes from outside and keeps its particle emitter at its position, drawing the particles
 * beneath itself.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using DoggyDash.Classes.ParticleEffects;

namespace DoggyDash.Classes.Obstacles
{
    class GoldPickup : Pickup
    {
        SuperDogGoldenPickupEngine _particleEmitter;

        /// <summary>
        /// The empty setter ignores every assignment, including World's drop-speed updates, so the
        /// speed stays at the value the constructor writes straight into _speed.
        /// </summary>
        public override float Speed
        {
            get { return base.Speed; }
            set { }
        }

        public GoldPickup()
            : base()
        {
            _speed = Constants.GOLDEN_PICKUP_DROPSPEED;
            Size = new Vector2(50, 25);

            _particleEmitter = new SuperDogGoldenPickupEngine();
            // The emitter starts at the position held during construction; Update moves it onto
            // the pickup afterwards.
            _particleEmitter.Initialize(Position, DoggyDash.Random);
            _particleEmitter.Enabled = true;
        }

        public override void LoadContent(ContentManager content)
        {
            // Pickup's LoadContent is not called, so only the golden texture is loaded.
            ObstacleTexture = content.Load<Texture2D>("GameObjects/Pickup_Golden");

            _particleEmitter.LoadContent(content);
            
        }

        public override void Update(GameTime gameTime)
        {

            base.Update(gameTime);

            _particleEmitter.Update(gameTime);

            // Set after the emitter's own Update, so each frame's particles come from the previous
            // frame's position.
            _particleEmitter.EmitterLocation = Position;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Particles are drawn first so the pickup appears on top of them.
            _particleEmitter.Draw(spriteBatch, DoggyDash.Camera);
            base.Draw(spriteBatch);
        }


    }
}
