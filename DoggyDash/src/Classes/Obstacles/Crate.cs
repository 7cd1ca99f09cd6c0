/*
 * A breakable falling crate, 50 by 50 units, that starts 200 units above the top and keeps one of
 * four right-angle orientations for its whole fall. Its broken texture is the same image as its
 * intact one.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace DoggyDash.Classes.Obstacles
{
    class Crate : BreakableObstacle
    {
        public Crate()
        {
            Size = new Vector2(50, 50);
            Position = new Vector2(0, -200);

            // Next(0, 4) returns 0 to 3, so every case is reachable and each orientation is
            // equally likely.
            switch (DoggyDash.Random.Next(0, 4))
            {
                case 0:
                    Rotation = MathHelper.ToRadians(0);
                    break;
                case 1:
                    Rotation = MathHelper.ToRadians(90);
                    break;
                case 2:
                    Rotation = MathHelper.ToRadians(180);
                    break;
                case 3:
                    Rotation = MathHelper.ToRadians(270);
                    break;
            }
        }

        public override void LoadContent(ContentManager content)
        {
            ObstacleTexture = content.Load<Texture2D>("GameObjects/Crate");
            // Set before base.LoadContent, which creates the break timer.
            BrokenTexture = ObstacleTexture;
            base.LoadContent(content);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
    }
}
