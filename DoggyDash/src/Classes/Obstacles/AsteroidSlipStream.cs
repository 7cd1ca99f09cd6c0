/*
 * An Asteroid that also sweeps sideways between the X positions of lanes 1 and 3 at 100 units per
 * second, reversing at each end. Its Update calls Asteroid's, so falling, breaking and spinning
 * all come from the base classes; only the horizontal sweep is added here.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace DoggyDash.Classes.Obstacles
{
    class AsteroidSlipStream : Asteroid
    {
        /// <summary>
        /// Units per second along X, four times the sweep speed of AeroplaneDebris.
        /// </summary>
        private float _horizontalSpeed = 100;

        private int _targetLane;
        public int TargetLane
        {
            get { return _targetLane; }
            set { _targetLane = value; }
        }

        private int _targetXPos;

        public AsteroidSlipStream()
        {
            // Next(1, 3) returns 1 or 2, so the first target is lane 1 or lane 3 with equal
            // chance.
            if (DoggyDash.Random.Next(1, 3) == 1)
            {
                _targetLane = 1;
            }
            else
            {
                _targetLane = 3;
            }

            Rotation = DoggyDash.Random.Next() * MathHelper.TwoPi;

        }

        public override void Update(GameTime gameTime)
        {
            // Runs Asteroid.Update first, so fall, break timer and spin are applied before the
            // sweep.
            base.Update(gameTime);

            // World can set TargetLane to 2, which this default sends toward Lane1X. On arrival
            // the else branch below sets the target to 1, which is already reached, so the next
            // frame snaps again and flips to 3.
            switch (_targetLane)
            {
                case 1:
                    _targetXPos = Constants.Lane1X;
                    break;
                case 3:
                    _targetXPos = Constants.Lane3X;
                    break;
                default:
                    _targetXPos = Constants.Lane1X;
                    break;
            }

            int direction = 0;
            if (_targetXPos > Position.X)
            {
                direction = 1;
            }
            if (_targetXPos < Position.X)
            {
                direction = -1;
            }

            float velocity = _horizontalSpeed * direction;

            float distanceToMove = (float)(velocity * gameTime.ElapsedGameTime.TotalSeconds);

            Position = new Vector2(Position.X + distanceToMove, Position.Y);
            var distance = _targetXPos - Position.X;
            // At 60 frames per second a step is about 100 × 0.0167 ≈ 1.67 units, still smaller
            // than this 2-unit-wide window, so a step lands inside it.
            if (distance < 1f && distance > -1f)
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
        }

    }
}
