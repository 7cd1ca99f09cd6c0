using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using MonoGameUtilityLib.Timers;

namespace DoggyDash.Classes
{
    /// <summary>
    /// The scene behind the run: each lasts 20 seconds of play, then the next begins, and the last
    /// one stays.
    /// </summary>
    public class BackgroundScene : GameObject
    {
        /// <summary>
        /// In the order they come; World compares them with >=.
        /// </summary>
        public enum SceneType
        {
            Ground1,
            Plane1,
            Space1
        }

        private Texture2D[] _sceneTextures;
        private FixedTimer _sceneTimer = new FixedTimer(20000, true);

        public SceneType CurrentSceneType { get; private set; }

        public override void LoadContent(ContentManager content)
        {
            string[] scenes = Enum.GetNames(typeof(SceneType));
            _sceneTextures = new Texture2D[scenes.Length];
            for (int i = 0; i < scenes.Length; i++)
            {
                _sceneTextures[i] = content.Load<Texture2D>("Backgrounds/" + scenes[i]);
            }
        }

        /// <summary>
        /// Counts play time; call only while a run is playing.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            _sceneTimer.Update(gameTime);
            if (_sceneTimer.Tick && CurrentSceneType < SceneType.Space1)
            {
                CurrentSceneType++;
            }
        }

        public void Reset()
        {
            CurrentSceneType = SceneType.Ground1;
            _sceneTimer.ResetElapsedTime();
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(_sceneTextures[(int)CurrentSceneType], new Rectangle(0, 0, DoggyDash.Camera.ScreenWidth, DoggyDash.Camera.ScreenHeight), Color.White);
        }
    }
}
