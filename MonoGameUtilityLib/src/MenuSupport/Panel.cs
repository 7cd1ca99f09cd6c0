using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using MonoGameUtilityLib.GraphicsSupport;

namespace MonoGameUtilityLib.MenuSupport
{
    /// <summary>
    /// The panel is a Base Control that can hold other controls inside of its space.
    /// </summary>
    public class Panel : BaseControl
    {
        #region Private Vars ---------------
        /// <summary>
        /// Protected so CenterPanel's Size setter can store the size without calling back into this
        /// setter.
        /// </summary>
        protected Vector2 _size;
        private Color _backgroundColour;
        private Color _borderColour;
        #endregion -------------

        #region Private Textures ------------------
        private Texture2D _backgroundTexture;
        private Texture2D _borderTexture;
        private GraphicsDevice _graphicsDevice;
        #endregion --------------

        #region Properties -------------
        /// <summary>
        /// The relative size of the panel.
        /// </summary>
        public virtual Vector2 Size { get { return _size; } set { _size = value; } }
        /// <summary>
        /// A list of all of the sub controls to draw + update.
        /// </summary>
        public List<BaseControl> Controls { get; set; }
        /// <summary>
        /// The background colour of the panel.
        /// </summary>
        public Color BackgroundColour
        {
            get
            {
                return _backgroundColour;
            }
            set
            {
                _backgroundColour = value;
                LoadTextures(_graphicsDevice);
            }
        }
        public Color BorderColour
        {
            get
            {
                return _borderColour;
            }
            set
            {
                _borderColour = value;
                LoadTextures(_graphicsDevice);
            }
        }
        /// <summary>
        /// The width of the border around the panel.
        /// </summary>
        public int BorderWidth { get; set; }

        /// <summary>
        /// Gets the absolute right edge of the panel.
        /// </summary>
        public override float Right
        {
            // Excludes the border, which BorderArea adds.
            get { return Position.X + Size.X; }
        }

        /// <summary>
        /// Gets the absolute bottom edge of the panel.
        /// </summary>
        public override float Bottom
        {
            get { return Position.Y + Size.Y; }
        }

        /// <summary>
        /// The full background background of the panel.
        /// </summary>
        public RectangleF BorderArea
        {
            get
            {
                // Position (10, 20), Size (100, 50) and BorderWidth 3 give (7, 17, 106, 56).
                return new RectangleF(Position.X - BorderWidth, 
                                      Position.Y - BorderWidth, 
                                      Size.X + (BorderWidth * 2), 
                                      Size.Y + (BorderWidth * 2));
            }
        }
        /// <summary>
        /// The actual background of the panel.
        /// </summary>
        public RectangleF Area
        {
            get
            {
                return new RectangleF(Position.X,
                                      Position.Y, 
                                      Size.X, 
                                      Size.Y);
            }
        }
        #endregion -------------

        /// <summary>
        /// Constructs the panel. All of its content will be relative to it.
        /// </summary>
        /// <param name="position"></param>
        /// <param name="size"></param>
        /// <param name="borderWidth"></param>
        /// <param name="backgroundColour"></param>
        /// <param name="BorderColour"></param>
        public Panel(Vector2 position, Vector2 size, int borderWidth, Color backgroundColour, Color BorderColour, GraphicsDevice graphicsDevice)
        {
            // Must come first, because the colour setters below rebuild textures with this device.
            _graphicsDevice = graphicsDevice;
            Position = position;
            // Size is virtual, so a derived setter runs here before the derived constructor body.
            Size = size;
            // Each colour setter builds textures while the other colour may still be default. The
            // LoadTextures at the end builds them from the final pair.
            BackgroundColour = backgroundColour;
            this.BorderColour = BorderColour;
            BorderWidth = borderWidth;
            Controls = new List<BaseControl>();

            LoadTextures(graphicsDevice);
        }

        /// <summary>
        /// Creates the panel textures from its colours, releasing the ones they replace.
        /// </summary>
        /// <param name="graphicsDevice"></param>
        private void LoadTextures(GraphicsDevice graphicsDevice)
        {
            _backgroundTexture?.Dispose();
            _borderTexture?.Dispose();
            _backgroundTexture = TextureSupport.CreateSinglePixelTexture(graphicsDevice, BackgroundColour);

            _borderTexture = TextureSupport.CreateSinglePixelTexture(graphicsDevice, BorderColour);
        }

        #region Overrides ------------------------
        /// <summary>
        /// Updates each control that is a child of this panel.
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Update(GameTime gameTime)
        {
            // Children update even while the panel is hidden. Controls must not change during this
            // loop, for example from a button callback, or foreach throws
            // InvalidOperationException.
            foreach (var c in Controls)
            {
                c.Update(gameTime);
            }
        }
        /// <summary>
        /// Draws the panel borders, background, and controls.
        /// </summary>
        /// <param name="spriteBatch"></param>
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (Visible)
            {
                TextureSupport.DrawRectangleBorder(spriteBatch,
                                                    new RectangleF(Position.X, Position.Y, Size.X, Size.Y),
                                                    _borderTexture,
                                                    BorderWidth);
                // Drawn after the border, so with deferred sorting it covers any border pixels
                // inside Area.
                spriteBatch.Draw(_backgroundTexture, Area, Color.White);
                // Children draw at their own Position. Nothing here offsets them by the panel's
                // position or clips them to it.
                foreach (var c in Controls)
                {
                    c.Draw(spriteBatch);
                }
            }
        }
        #endregion ----------------------
    }
}
