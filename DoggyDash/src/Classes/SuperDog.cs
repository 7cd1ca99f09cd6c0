/*
 * Moves the player between three lanes and settles its hits with the world's objects. Update reads
 * this frame's touches from TouchSupporter, picks a lane from the column each touch is in, and
 * slides the dog towards that lane's x. CheckCollisions runs after the world and the dog have
 * moved, and turns each overlap into score, a sound and telemetry, or into a lost life. Position
 * is kept as the centre, and both the collision box and the drawing offset are worked out from it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using MonoGameUtilityLib;
using MonoGameUtilityLib.InputSupport;
using DoggyDash.Classes.Obstacles;

namespace DoggyDash.Classes
{
    /// <summary>
    /// The player: stands on the bottom of the world in one of three lanes, runs to the lane under
    /// each new touch, collects pickups and breaks obstacles, losing a life to each.
    /// </summary>
    class SuperDog : GameObject
    {
        private Texture2D _texture;

        public int Lane { get; set; }

        public RectangleF CollisionAreaF
        {
            // Subtracting half the size from the centre gives the top-left corner: with Size 60 by
            // 90 at (150, 455), the box is (120, 410, 60, 90).
            get { return new RectangleF(Position.X - Origin.X, Position.Y - Origin.Y, Size.X, Size.Y); }
        }

        public override Vector2 TextureOrigin
        {
            get { return new Vector2(_texture.Width / 2, _texture.Height / 2); }
        }

        public SuperDog()
        {
            Size = new Vector2(60, 90);
            // Reset reads DoggyDash.Camera, so a SuperDog can only be built after the game has
            // created its Camera.
            Reset();
        }

        /// <summary>
        /// Back to lane 2, standing on the bottom of the visible world.
        /// </summary>
        public void Reset()
        {
            Lane = 2;
            Position = new Vector2(Constants.Lane2X, DoggyDash.Camera.VisibleWorldHeight - Origin.Y);
        }

        public override void LoadContent(ContentManager content)
        {
            _texture = content.Load<Texture2D>("GameObjects/SuperDog");
        }

        public override void Update(GameTime gameTime)
        {
            // The screen is three equal columns, one per lane.
            foreach (var touch in TouchSupporter.Me.Touches)
            {
                // On a 480-pixel screen, x = 100 gives 300 / 480 = 0, which is lane 1, and x = 479
                // gives lane 3; Math.Min keeps x = 480 in lane 3 instead of lane 4.
                int lane = Math.Min(3, (int)(touch.Position.X * 3 / DoggyDash.Camera.ScreenWidth) + 1);
                // Only a new press changes lanes; fingers that are held or lifted do not. When
                // several presses arrive in one frame, the last one wins.
                if (touch.State == TouchLocationState.Pressed && lane != Lane)
                {
                    Lane = lane;
                    SoundEffectManager.TheSoundEffectManager.Play(eSoundEffect.SuperDogMove);
                }
            }

            float targetX = Lane == 1 ? Constants.Lane1X : Lane == 2 ? Constants.Lane2X : Constants.Lane3X;
            float distance = targetX - Position.X;
            // Math.Min stops the dog at the target instead of letting it overshoot: 40 units away
            // with 30 allowed this frame, it moves 30; with 50 allowed, it moves 40.
            float step = Math.Min(Math.Abs(distance), Constants.SUPER_DOG_SPEED * (float)gameTime.ElapsedGameTime.TotalSeconds);
            Position = new Vector2(Position.X + Math.Sign(distance) * step, Position.Y);
            if (Math.Abs(targetX - Position.X) < Constants.SUPER_DOG_SNAP_DISTANCE)
            {
                Position = new Vector2(targetX, Position.Y);
            }
        }

        /// <summary>
        /// Collects the pickups and breaks the obstacles that the dog touches.
        /// </summary>
        public void CheckCollisions(List<BaseObstacle> obstacles)
        {
            var telemetry = DoggyDash.PlayThroughTelemetry;
            foreach (BaseObstacle obstacle in obstacles)
            {
                if (!obstacle.Collideable || !CollisionAreaF.Intersects(obstacle.CollisionAreaF))
                {
                    continue;
                }

                if (obstacle is Pickup)
                {
                    if (obstacle is GoldPickup)
                    {
                        DoggyDash.Score += 5;
                        telemetry.GoldenPickups++;
                    }
                    else
                    {
                        DoggyDash.Score += 1;
                        telemetry.Pickups++;
                    }
                    SoundEffectManager.TheSoundEffectManager.Play(eSoundEffect.Pickup);
                    obstacle.Dispose = true;
                }
                else if (obstacle is BreakableObstacle breakable)
                {
                    breakable.Broken = true;
                    // Clearing Collideable makes the check above skip this obstacle from now on,
                    // so one crate costs only a single life.
                    breakable.Collideable = false;
                    SoundEffectManager.TheSoundEffectManager.Play(obstacle is Asteroid ? eSoundEffect.AsteroidSmash : eSoundEffect.CrateSmash);
                    if (!Constants.GOD_MODE)
                    {
                        DoggyDash.Lives--;
                        telemetry.KilledBy = obstacle.GetType().Name;
                    }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            RectangleF pixelArea = DoggyDash.Camera.ComputeWorldAreaToPixelRectangle(Position, Size, false);
            spriteBatch.Draw(_texture, (Rectangle)pixelArea, null, Color.White, Rotation, TextureOrigin, SpriteEffects.None, 1f);
        }
    }
}
