using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MonoGameUtilityLib.ParticleSupport
{
    /// <summary>
    /// An individual particle, indepdent of a particle engine.
    /// </summary>
    public class Particle
    {
        #region Properties ---------------
        public Texture2D Texture { get; set; }
        public Vector2 Position { get; set; }
        public Vector2 Velocity { get; set; }
        /// <summary>
        /// Angle Measured in radians.
        /// </summary>
        public float Angle { get; set; }
        /// <summary>
        /// The velocity of the angle in radians.
        /// </summary>
        public float AngularVelocity { get; set; }
        public Color Color { get; set; }
        public float Size { get; set; }
        public double LifeTime { get; set; }
        #endregion ---------------------

        /// <summary>
        /// Constructs a particle.
        /// </summary>
        /// <param name="texture"></param>
        /// <param name="position"></param>
        /// <param name="velocity"></param>
        /// <param name="angle"></param>
        /// <param name="angularVelocity"></param>
        /// <param name="color"></param>
        /// <param name="size"></param>
        /// <param name="lifeTime"></param>
        public Particle(Texture2D texture, Vector2 position, Vector2 velocity, float angle, float angularVelocity, Color color, float size, double lifeTime)
        {
            Texture = texture;
            Position = position;
            Velocity = velocity;
            Angle = angle;
            AngularVelocity = angularVelocity;
            Color = color;
            Size = size;
            LifeTime = lifeTime;
        }

        /// <summary>
        /// Updates the particle by time passed in with gameTime.
        /// </summary>
        /// <param name="gameTime"></param>
        public void Update(GameTime gameTime)
        {
            // LifeTime is counted in milliseconds.
            LifeTime -= gameTime.ElapsedGameTime.TotalMilliseconds;
            // Velocity is in units per second, while AngularVelocity below is applied per
            // millisecond.
            float x = Position.X + Velocity.X * (float)gameTime.ElapsedGameTime.TotalSeconds;
            float y = Position.Y + Velocity.Y * (float)gameTime.ElapsedGameTime.TotalSeconds;
            Position = new Vector2(x, y);
            // With AngularVelocity 0.01 and a 16 ms frame, Angle grows by 0.16 radians.
            Angle += AngularVelocity * (float)gameTime.ElapsedGameTime.TotalMilliseconds;
        }

        /// <summary>
        /// The particle draws itself using the camera for world coordinates.
        /// </summary>
        /// <param name="spriteBatch"></param>
        /// <param name="camera"></param>
        public void Draw(SpriteBatch spriteBatch, Camera camera)
        {
            // Size is used for both width and height, so the particle is always square.
            var spriteRect = camera.ComputeWorldAreaToPixelRectangle(Position, new Vector2(Size, Size), false);
            // The origin is in texture pixels and uses integer halves. The texture centre is
            // placed at the rectangle's position, and rotation turns around it.
            var origin = new Vector2(Texture.Width / 2, Texture.Height / 2);
            spriteBatch.Draw(Texture, spriteRect, null, Color, Angle, origin, SpriteEffects.None, 0);
        }
    }
}
