/*
 * Configures the particle engine used by GoldPickup: every particle uses the star texture, is
 * coloured gold and gets a lifetime of 550.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using MonoGameUtilityLib.ParticleSupport;

namespace DoggyDash.Classes.ParticleEffects
{
    internal class SuperDogGoldenPickupEngine : ParticleEngine
    {
        protected override void LoadContent(ContentManager content, System.Collections.Generic.List<Texture2D> textures)
        {
            textures.Add(content.Load<Texture2D>("Particles/star"));
        }

        protected override Color GetNewParticleColour()
        {
           return Color.Gold;
        }

        protected override int GetNewParticleLifeTime()
        {
            return 550;
        }
    }

}
