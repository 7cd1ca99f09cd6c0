/*
 * A breakable falling obstacle that also sweeps sideways between the X positions of lanes 1 and 3
 * at 25 units per second, turning back at each end, and spins 45 degrees per second. BaseObstacle
 * supplies the fall and BreakableObstacle the break handling; this class adds only horizontal
 * motion and rotation.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace DoggyDash.Classes.Obstacles
{
    class AeroplaneDebris : BreakableObstacle
    {
        /// <summary>
        /// Units per second along X; the sign comes from the direction worked out in Update.
        /// </summary>
        private float _horizontalSpeed = 25;

        private int _targetLane;
        public int TargetLane
        {
            get { return _targetLane; }
            set { _targetLane = value; }
        }

        private int _targetXPos;

        public AeroplaneDebris()
        {
            Size = new Vector2(50, 50);
            Position = new Vector2(0, -200);
            // Next(1, 3) returns 1 or 2, giving an even chance of first heading toward lane 1 or
            // lane 3.
            if (DoggyDash.Random.Next(1, 3) == 1)
            {
                _targetLane = 1;
            }
            else
            {
                _targetLane = 3;
            }

        }

        public override void LoadContent(ContentManager content)
        {
            // The broken texture is the same image, so breaking changes nothing visible before the
            // obstacle is disposed.
            ObstacleTexture = content.Load<Texture2D>("GameObjects/Crate");
            BrokenTexture = ObstacleTexture;
            base.LoadContent(content);
        }

        public override void Update(GameTime gameTime)
        {
            // Runs first so the broken timer and the fall are applied; the code below changes only
            // X and rotation.
            base.Update(gameTime);

            switch (_targetLane)
            {
                case 1:
                    // Lanes 1 and 3 are the left and right sweep ends; any other lane value is
                    // treated as the left end.
                    _targetXPos = Constants.Lane1X;
                    break;
                case 3:
                    _targetXPos = Constants.Lane3X;
                    break;
                default:
                    _targetXPos = Constants.Lane1X;
                    break;
            }

            // Stays 0 when X already equals the target, so the obstacle doesn't move sideways that
            // frame.
            int direction = 0;
            if (_targetXPos > Position.X)
            {
                direction = 1;
            }
            if (_targetXPos < Position.X)
            {
                direction = -1;
            }

            float velocity = _horizontalSpeed*direction;

            float distanceToMove = (float)(velocity * gameTime.ElapsedGameTime.TotalSeconds);

            Position = new Vector2(Position.X + distanceToMove, Position.Y);
            var distance = _targetXPos - Position.X;
            // The window is 2 units wide; at 60 frames per second a step is about 25 × 0.0167 ≈
            // 0.42 units, so a step lands inside it. On arrival X snaps exactly onto the target
            // and the target flips to the other end.
            if (distance < 1f  && distance > -1f)
            {
                Position = new Vector2(_targetXPos, Position.Y);
            
                if (_targetLane == 1)
                {
                    _targetLane = 3;
                }
                else
                {
                    _targetLane = 1;
                }
            }

            // 45 degrees per second scaled by frame time, so the spin rate doesn't depend on frame
            // rate.
            Rotation += MathHelper.ToRadians(45f) * (float) gameTime.ElapsedGameTime.TotalSeconds;
        }

    }
}
