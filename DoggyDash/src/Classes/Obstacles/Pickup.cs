/*
 * A non-breakable falling object, 50 by 25 units, starting 200 units above the top and drawn with
 * the plain pickup texture; its fall and removal come entirely from BaseObstacle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace DoggyDash.Classes.Obstacles
{
    class Pickup : BaseObstacle
    {
        public Pickup()
        {
            
            Size = new Vector2(50, 25);
            Position = new Vector2(0,-200);
        }

        public override void LoadContent(ContentManager content)
        {
            ObstacleTexture = content.Load<Texture2D>("GameObjects/Pickup");
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
    }
}
