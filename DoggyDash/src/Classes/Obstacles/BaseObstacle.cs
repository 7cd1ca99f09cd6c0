/*
 * Base for everything that falls through the game's three lanes: it moves the object down by Speed
 * units per second, flags it for removal once it passes below the visible world, places it in a
 * lane and draws it rotated about its texture centre. World reads Dispose to drop finished objects
 * and sets Speed on each object it spawns and whenever its drop speed changes.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MonoGameUtilityLib;

namespace DoggyDash.Classes.Obstacles
{
    public class BaseObstacle : GameObject
    {
        protected Texture2D ObstacleTexture;
        /// <summary>
        /// Downward speed in world units per second.
        /// </summary>
        protected float _speed;

        private bool _collideable = true;
        private bool _visible = true;

        public virtual float Speed
        {
            get { return _speed; }
            set { _speed = value; }
        }

        public int Lane
        {
            get;
            set;
        }

        public bool Dispose
        {
            get;
            set;
        }

        public bool Collideable
        {
            get { return _collideable; }
            set { _collideable = value; }
        }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        public virtual RectangleF CollisionAreaF
        {
            // Top-left corner is Position minus Origin, with the full Size as width and height.
            get { return new RectangleF(Position.X - Origin.X, Position.Y - Origin.Y, Size.X, Size.Y); }
        }

        public override Vector2 TextureOrigin
        {
            // Centre of the texture in pixels; Draw uses it as the pivot for Rotation.
            get { return new Vector2(ObstacleTexture.Width / 2, ObstacleTexture.Height / 2); }
        }

        public override void Update(GameTime gameTime)
        {
            // A speed of 0 is replaced with 275, so an object never given a speed still falls.
            if (Speed == 0f)
            {
                Speed = 275f;
            }

            Position = new Vector2(Position.X, Position.Y + (float)(Speed * gameTime.ElapsedGameTime.TotalSeconds));

            // Spawns start 200 units above the top, and removal waits until 200 units past the
            // bottom; World removes the object once this flag is set.
            if (Position.Y > DoggyDash.Camera.VisibleWorldHeight + 200)
            {
                Dispose = true;
            }
        }

        /// <summary>
        /// Lanes are thirds of the visible width, numbered from 1. With width 480, laneWidth is
        /// 160; lane 2 and a 50-wide object give laneX = 320 - 80 - 25 = 215, the left edge of an
        /// object centred at 240. Y also moves by Origin.Y on each call, so World calls it once,
        /// right after choosing the lane.
        /// </summary>
        public void CenterInLane()
        {
            int laneWidth = DoggyDash.Camera.VisibleWorldWidth / 3;
            float laneX = Lane * laneWidth - laneWidth / 2 - Size.X / 2f;
            Position = new Vector2(laneX + Origin.X, Position.Y + Origin.Y);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            if (Visible)
            {
                // The camera converts the world position and size to a pixel rectangle, which is
                // drawn rotated about TextureOrigin.
                RectangleF pixelArea = DoggyDash.Camera.ComputeWorldAreaToPixelRectangle(Position, Size, false);
                spriteBatch.Draw(ObstacleTexture, (Rectangle)pixelArea, null, Color.White, Rotation, TextureOrigin, SpriteEffects.None, 1f);
            }
        }
    }
}
