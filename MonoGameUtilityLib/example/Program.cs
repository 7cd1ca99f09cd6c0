/*
 * Builds a small stand-alone MonoGame window that exercises the utility library's menu, graphics
 * and font helpers. LoadContent creates each widget from one loaded font and the game's textures,
 * and Update advances the button and the animation. Draw prints the animation's frame number
 * through FontSupport and draws everything in one sprite batch.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using MonoGameUtilityLib.GraphicsSupport;
using MonoGameUtilityLib.MenuSupport;

namespace MonoGameUtilityLib.Example
{
    /// <summary>
    /// Shows the parts of the library that the game does not use: a mouse Button that changes a
    /// Label, an Image, an AnimationSet and FontSupport's status line.
    /// </summary>
    public class ExampleGame : Game
    {
        private SpriteBatch _spriteBatch;
        private Button _button;
        private Label _label;
        private Image _image;
        private ThreeButtons _animation;
        /// <summary>
        /// Counts clicks; only the button's callback changes it.
        /// </summary>
        private int _clicks;

        /// <summary>
        /// Steps through three of the game's button images.
        /// </summary>
        private class ThreeButtons : AnimationSet
        {
            /// <summary>
            /// Supplies the animation's textures by adding them to the list that AnimationSet
            /// passes in.
            /// </summary>
            protected override void LoadContent(ContentManager contentManager, List<Texture2D> Textures)
            {
                Textures.Add(contentManager.Load<Texture2D>("UI/button_help"));
                Textures.Add(contentManager.Load<Texture2D>("UI/button_mute"));
                Textures.Add(contentManager.Load<Texture2D>("UI/button_unmute"));
            }
        }

        public ExampleGame()
        {
            var graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 480;
            graphics.PreferredBackBufferHeight = 320;
            Content.RootDirectory = "Content";
            IsMouseVisible = true;
        }

        protected override void LoadContent()
        {
            _spriteBatch = new SpriteBatch(GraphicsDevice);
            SpriteFont font = Content.Load<SpriteFont>("Fonts/Segoe_16");
            FontSupport.LoadFont(font);
            FontSupport.DefaultFontColour = Color.White;

            _label = new Label("Not clicked yet", new Vector2(20, 110), font, Color.White);
            // The pre-increment raises the count before it is shown, so the first click reads
            // "Clicked 1 times".
            _button = new Button("Click me", new Vector2(20, 50), font, button => _label.Text = "Clicked " + ++_clicks + " times", GraphicsDevice);
            // A camera 480 pixels wide and 480 units wide has a scale of 1, so world units equal
            // pixels here.
            _image = new Image(new Camera(480, 320, 480), new Vector2(64, 64));
            _image.Position = new Vector2(300, 50);
            _image.DisplayImage = Content.Load<Texture2D>("UI/PlayButton");
            _animation = new ThreeButtons();
            _animation.LoadContent(Content, 2);
        }

        protected override void Update(GameTime gameTime)
        {
            // Only the button and the animation change over time; the label and the image are just
            // drawn.
            _button.Update(gameTime);
            _animation.Update(gameTime);
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.DarkSlateGray);
            _spriteBatch.Begin();
            // The frame number is shown counted from one.
            FontSupport.PrintStatus("Frame " + (_animation._currentFrame + 1) + " of " + _animation.FrameCount, null, _spriteBatch);
            _button.Draw(_spriteBatch);
            _label.Draw(_spriteBatch);
            _image.Draw(_spriteBatch);
            // The animation's current texture is drawn into a fixed 64 by 64 square.
            _spriteBatch.Draw(_animation.CurrentFrame, new Rectangle(300, 150, 64, 64), Color.White);
            _spriteBatch.End();
            base.Draw(gameTime);
        }

        public static void Main()
        {
            using (var game = new ExampleGame())
            {
                game.Run();
            }
        }
    }
}
