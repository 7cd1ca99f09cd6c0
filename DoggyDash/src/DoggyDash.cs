/*
 * Runs the game's three states from one MonoGame loop. LoadContent first builds the shared
 * services (camera, fonts, touch input, sounds, save file, telemetry), then the world, the dog,
 * the background and the menus, which reach those services through the statics. Each Update reads
 * touch input once and then drives only the objects of the current state. A run ends when Lives
 * reaches zero; FinishRun records it and switches to the score screen. Draw always paints the
 * background first and layers the state's objects over it.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MonoGameUtilityLib;
using MonoGameUtilityLib.InputSupport;
using DoggyDash.Classes;
using DoggyDash.Classes.Data;
using DoggyDash.Classes.Menus;

namespace DoggyDash
{
    /// <summary>
    /// The game: creates every screen and object and runs the main menu, the run and the score
    /// screen. Screens and objects reach it through its statics.
    /// </summary>
    public class DoggyDash : Game
    {
        public enum eGameStates
        {
            MainMenu,
            Playing,
            ScoreMenu
        }

        #region Statics ----------------
        public static DoggyDash Me { get; private set; }
        public static GraphicsDeviceManager graphics;
        /// <summary>
        /// Set in LoadContent from the real back buffer. SuperDog's constructor reads it, so the
        /// game objects are created after it.
        /// </summary>
        public static Camera Camera { get; private set; }
        public static MobileFontHandler fontHandler;
        /// <summary>
        /// Shared by everything that rolls a number.
        /// </summary>
        public static Random Random = new Random();
        public static BackgroundScene _background;
        public static SaveManager _saveManager;
        /// <summary>
        /// Statistics of the current run.
        /// </summary>
        public static PlaythroughTelemetry PlayThroughTelemetry;
        public static int Score { get; set; }
        public static int Lives { get; set; }
        /// <summary>
        /// Milliseconds that the last run lasted.
        /// </summary>
        public static double LatestPlaytime { get; private set; }
        #endregion -----------------

        #region Private Vars ----------------
        private SpriteBatch _spriteBatch;
        private TouchSupporter _touchSupporter;
        internal World _world;
        internal SuperDog _superDog;
        internal OverlayMenu _overlayMenu;
        internal MainMenu _mainMenu;
        internal ScoreMenu _scoreMenu;
        /// <summary>
        /// Milliseconds of play in the current run.
        /// </summary>
        private double _playTime;
        #endregion -----------------

        public eGameStates GameState { get; set; }

        public DoggyDash()
        {
            Me = this;
            graphics = new GraphicsDeviceManager(this);
            // A portrait 480 by 800 buffer; with the camera's 300-unit width this gives a scale of
            // 1.6 and a visible world 500 units high.
            graphics.PreferredBackBufferWidth = 480;
            graphics.PreferredBackBufferHeight = 800;
            Content.RootDirectory = "Content";
            IsMouseVisible = true;
        }

        protected override void LoadContent()
        {
            _spriteBatch = new SpriteBatch(GraphicsDevice);
            Camera = new Camera(GraphicsDevice.PresentationParameters.BackBufferWidth, GraphicsDevice.PresentationParameters.BackBufferHeight, 300);
            fontHandler = new MobileFontHandler(Content, GraphicsDevice);
            _touchSupporter = new TouchSupporter();
            // The instance is kept only through the static that its constructor sets.
            new SoundEffectManager();
            // With SpecialFolderOption.Create, the local application data folder is made if it is
            // missing, and SaveManager adds the DoggyDash folder beneath it.
            _saveManager = new SaveManager(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "DoggyDash", "save.txt"));
            PlayThroughTelemetry = new PlaythroughTelemetry();

            _world = new World();
            _world.LoadContent(Content);
            _superDog = new SuperDog();
            _superDog.LoadContent(Content);
            _background = new BackgroundScene();
            _background.LoadContent(Content);
            _overlayMenu = new OverlayMenu();
            _overlayMenu.LoadContent(Content);
            _mainMenu = new MainMenu();
            _mainMenu.LoadContent(Content);
            _scoreMenu = new ScoreMenu(GraphicsDevice);
            _scoreMenu.LoadContent(Content);

            GameState = eGameStates.MainMenu;
            HighScoreData.RefreshHighScore();
        }

        /// <summary>
        /// Starts a new run from nothing.
        /// </summary>
        public void ResetGame()
        {
            // Every value that belongs to a run is restored here, so each run begins the same way.
            // A new telemetry object keeps the last run's numbers out of the next one.
            Score = 0;
            Lives = Constants.STARTING_LIVES;
            PlayThroughTelemetry = new PlaythroughTelemetry();
            _world.ResetAll();
            _superDog.Reset();
            _background.Reset();
            _playTime = 0;
        }

        protected override void Update(GameTime gameTime)
        {
            // Touch input is read once per frame, before the state switch, so every screen sees
            // the same touches.
            _touchSupporter.Update();

            switch (GameState)
            {
                case eGameStates.MainMenu:
                    _mainMenu.Update(gameTime);
                    break;
                case eGameStates.Playing:
                    _playTime += gameTime.ElapsedGameTime.TotalMilliseconds;
                    // Comparing the scene before and after its update catches each change. Because
                    // the scene stops at Space1, the drop speed rises by 50 at most twice between
                    // resets.
                    var scene = _background.CurrentSceneType;
                    _background.Update(gameTime);
                    if (_background.CurrentSceneType != scene)
                    {
                        _world.TargetDropSpeed += 50;
                    }
                    // The world and the dog move before collisions are checked, so hits are judged
                    // on this frame's positions.
                    _world.Update(gameTime);
                    _superDog.Update(gameTime);
                    _superDog.CheckCollisions(_world.WorldObjects);
                    _overlayMenu.Update(gameTime);
                    // Two hits in one frame can take Lives below zero, which is why the check is
                    // <= and not ==.
                    if (Lives <= 0)
                    {
                        FinishRun();
                    }
                    break;
                case eGameStates.ScoreMenu:
                    _overlayMenu.Update(gameTime);
                    _scoreMenu.Update(gameTime);
                    break;
            }

            // The base call also updates the game's components, such as the desktop
            // MouseTouchPanel.
            base.Update(gameTime);
        }

        /// <summary>
        /// Records the finished run, keeps a new personal best and shows the score screen.
        /// </summary>
        private void FinishRun()
        {
            LatestPlaytime = _playTime;
            PlayThroughTelemetry.Score = Score;
            PlayThroughTelemetry.ElapsedPlaytime = _playTime;
            PlayThroughTelemetry.DeviceWidth = GraphicsDevice.PresentationParameters.BackBufferWidth;
            PlayThroughTelemetry.DeviceHeight = GraphicsDevice.PresentationParameters.BackBufferHeight;

            // Only a strictly higher score counts: with a best of 10, a score of 10 is not a new
            // best and 12 is, and only then is the file rewritten.
            _scoreMenu.NewHighScore = Score > _saveManager.TopScore;
            if (_scoreMenu.NewHighScore)
            {
                _saveManager.TopScore = Score;
                _saveManager.Save();
            }

            if (Constants.CAPTURE_TELEMETRY)
            {
                SaveTelemetry.SaveTelemetryToDB(PlayThroughTelemetry);
            }
            HighScoreData.RefreshHighScore();

            // So the finger that ended the run presses nothing on the score screen.
            _scoreMenu.DisableMainMenuInputsFor1Second();
            GameState = eGameStates.ScoreMenu;
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            // The default Begin draws in call order, so each later call paints over the earlier
            // ones.
            _spriteBatch.Begin();
            _background.Draw(_spriteBatch);

            if (GameState == eGameStates.MainMenu)
            {
                _mainMenu.Draw(_spriteBatch);
            }
            else
            {
                // During a run and on the score screen the world keeps being drawn. In ScoreMenu
                // it is not updated, so the score screen sits over the run's last frame.
                _world.DrawObstacles(_spriteBatch);
                _superDog.Draw(_spriteBatch);
                _overlayMenu.Draw(_spriteBatch);
                if (GameState == eGameStates.ScoreMenu)
                {
                    _scoreMenu.Draw(_spriteBatch);
                }
            }

            _spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
