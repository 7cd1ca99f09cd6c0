/*
 * A breakable falling obstacle that starts 200 units above the top with a random rotation, picks
 * its texture from an array when content loads, and adds a 30-degree-per-second spin to
 * BaseObstacle's fall. The intact and broken textures are the same.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace DoggyDash.Classes.Obstacles
{
    class Asteroid : BreakableObstacle
    {
        public Asteroid()
        {
            Size = new Vector2(50, 50);
            Position = new Vector2(0, -200);
            Rotation = DoggyDash.Random.Next() * MathHelper.TwoPi;
        }

        public override void LoadContent(ContentManager content)
        {
            Texture2D[] textures = new Texture2D[3];
            textures[0] = content.Load<Texture2D>("GameObjects/AsteroidImages/Asteroid1");
            textures[1] = content.Load<Texture2D>("GameObjects/AsteroidImages/Asteroid1");
            textures[2] = content.Load<Texture2D>("GameObjects/AsteroidImages/Asteroid1");

            // Next(0, Length) returns 0 to 2, so any array entry can be chosen.
            ObstacleTexture = textures[DoggyDash.Random.Next(0, textures.Length)];
            BrokenTexture = ObstacleTexture;
            base.LoadContent(content);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // Scaled by frame time, giving 30 degrees per second at any frame rate.
            Rotation += MathHelper.ToRadians(30) * (float) gameTime.ElapsedGameTime.TotalSeconds;
        }
    }
}
