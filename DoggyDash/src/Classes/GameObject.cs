using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace DoggyDash.Classes
{
    /// <summary>
    /// Base of every screen and every object in the world. Position is the object's centre, in
    /// world units.
    /// </summary>
    public class GameObject
    {
        public Vector2 Position { get; set; }
        public Vector2 Size { get; set; }
        /// <summary>
        /// In radians.
        /// </summary>
        public float Rotation { get; set; }

        /// <summary>
        /// Half of Size: the offset from the centre to the top-left corner.
        /// </summary>
        public Vector2 Origin
        {
            get { return Size / 2f; }
        }

        /// <summary>
        /// The point of the texture, in texture pixels, that is drawn at Position.
        /// </summary>
        public virtual Vector2 TextureOrigin
        {
            get { return Vector2.Zero; }
        }

        public virtual void LoadContent(ContentManager content)
        {
        }

        public virtual void Update(GameTime gameTime)
        {
        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {
        }
    }
}
