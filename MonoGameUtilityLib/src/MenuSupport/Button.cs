using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using MonoGameUtilityLib.GraphicsSupport;

namespace MonoGameUtilityLib.MenuSupport
{
    /// <summary>
    /// A clickable box whose hit area and border extend BorderWidth + Padding beyond Position and
    /// Size on every side.
    /// </summary>
    public class Button : BaseControl
    {
        #region Properties --------------
        /// <summary>
        /// The text to be displayed in the button.
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// The SpriteFont used to display the text.
        /// </summary>
        public SpriteFont Font { get; set; }
        /// <summary>
        /// Is the button currently highlighted by the mouse.
        /// </summary>
        public bool Highlighted { get; set; }
        /// <summary>
        /// The outer settings of the size of the button.
        /// </summary>
        public Vector2 Size { get; set; }
        /// <summary>
        /// How much space to roll the rectangle outline out.
        /// </summary>
        public int Padding { get; set; }
        /// <summary>
        /// How should the text be aligned inside the button.
        /// </summary>
        public eTextAlignment TextAlignment
        {
            get
            {
                return _textAlignment;
            }
            set
            {
                _textAlignment = value;
            }
        }
        /// <summary>
        /// The function to be invoked when the button is pressed.
        /// </summary>
        public ButtonPressDelegate ButtonClickFunction { get; set; }
        #endregion ------------------

        #region Private Vars --------------------
        /// <summary>
        /// Field initializers run before either constructor, so the first LoadTextures uses these
        /// colours.
        /// </summary>
        private eTextAlignment _textAlignment = eTextAlignment.Center;
        private Color _backgroundColour = Color.White;
        private Color _borderHighlightColour = Color.SaddleBrown;
        private Color _borderColour = Color.Black;
        #endregion --------------

        #region Public Vars ---------------
        /// <summary>
        /// Gap between the inner area's top edge and the text, and also the left edge for left
        /// alignment.
        /// </summary>
        public const int TextPadding = 5;
        /// <summary>
        /// Pixels of border on each side, drawn outside Padding.
        /// </summary>
        public const int BorderWidth = 4;
        #endregion --------------

        #region Private Vars -------------------
        private Texture2D _backgroundTexture;
        private Texture2D _unselectedBorderTexture;
        private Texture2D _selectedBorderTexture;
        /// <summary>
        /// Latches a press so a held button fires once. Only a release seen while the mouse is over
        /// the button clears it.
        /// </summary>
        private bool _clicked;
        private Color _textColour;
        private Texture2D _currentBorderTexture;
        /// <summary>
        /// Kept so the colour setters can rebuild the textures after construction.
        /// </summary>
        private GraphicsDevice _graphicsDevice;
        /// <summary>
        /// What is the updated drawable area of the button inside the padding.
        /// </summary>
        private RectangleF Area
        {
            get
            {
                return new RectangleF(Position.X, Position.Y, Size.X, Size.Y);
            }
        }
        /// <summary>
        /// What is the actual area of the button including padding.
        /// </summary>
        private RectangleF BorderArea
        {
            get
            {
                // Position (100, 50), Size (80, 30) and Padding 2 give (94, 44, 92, 42).
                return new RectangleF((Position.X - (BorderWidth)) - (Padding), 
                                      (Position.Y - (BorderWidth)) - (Padding), 
                                      Size.X + (BorderWidth * 2) + (Padding * 2), 
                                      Size.Y + (BorderWidth * 2) + (Padding * 2));
            }
        } 
        #endregion ------------------

        #region Visual Colours -------------------
        /// <summary>
        /// The colour displayed in the background of the button.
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
                // Each colour setter rebuilds all three textures and shows the unhighlighted
                // border until the next Update.
                LoadTextures(_graphicsDevice);
            }
        }
        /// <summary>
        /// The border colour when the button is in focus.
        /// </summary>
        public Color BorderHighlightColour
        {
            get
            {
                return _borderHighlightColour;
            }
            set 
            {
                _borderHighlightColour = value;
                LoadTextures(_graphicsDevice);
            }
        }

        /// <summary>
        /// The border colour when the button is not selected.
        /// </summary>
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
        /// The colour of the text inside of the button.
        /// </summary>
        public Color TextColour
        {
            get 
            { 
                return _textColour; 
            }
            set 
            { 
                _textColour = value; 
            }
        }
        #endregion ----------

        #region Constructors --------------
        /// <summary>
        /// Construct a new button at a specific position.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="position"></param>
        /// <param name="font"></param>
        /// <param name="clickFunction"></param>
        public Button(string text, Vector2 position, SpriteFont font, ButtonPressDelegate clickFunction, GraphicsDevice graphicsDevice)
        {
            Text = text;
            Position = position;
            ButtonClickFunction = clickFunction;
            Highlighted = false;
            Font = font;
            _textColour = Color.Black;
            _graphicsDevice = graphicsDevice;
            // Textures do not depend on Size, so they can be built before it is computed.
            LoadTextures(graphicsDevice);

            var textSize = Font.MeasureString(text);
            // Adds TextPadding on both sides, so text measuring 60 by 20 gives a Size of 70 by 30.
            // Font must not be null.
            Size = new Vector2(textSize.X + 10, textSize.Y + 10);
        }
        /// <summary>
        /// Construct a new button at a specific position with a specific size.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="position"></param>
        /// <param name="font"></param>
        /// <param name="clickFunction"></param>
        /// <param name="size"></param>
        public Button(string text, Vector2 position, SpriteFont font, ButtonPressDelegate clickFunction, Vector2 size, GraphicsDevice graphicsDevice)
        {
            Text = text;
            Position = position;
            Size = size;
            ButtonClickFunction = clickFunction;
            Highlighted = false;
            Font = font;
            _textColour = Color.Black;
            _graphicsDevice = graphicsDevice;

            LoadTextures(graphicsDevice);
        }

        /// <summary>
        /// Loads the textures based on colours and graphicsdevice settings, releasing the ones they
        /// replace.
        /// </summary>
        /// <param name="graphicsDevice"></param>
        private void LoadTextures(GraphicsDevice graphicsDevice)
        {
            _backgroundTexture?.Dispose();
            _unselectedBorderTexture?.Dispose();
            _selectedBorderTexture?.Dispose();
            _backgroundTexture = TextureSupport.CreateSinglePixelTexture(graphicsDevice, BackgroundColour);

            _unselectedBorderTexture = TextureSupport.CreateSinglePixelTexture(graphicsDevice, BorderColour);

            _selectedBorderTexture = TextureSupport.CreateSinglePixelTexture(graphicsDevice, BorderHighlightColour);

            // Resets to the unhighlighted border; Update picks the right one again each frame.
            _currentBorderTexture = _unselectedBorderTexture;
        }        
        #endregion ---------------

        #region Overrides ------------
        /// <summary>
        /// The absolute bottom edge of the button.
        /// </summary>
        public override float Bottom
        {
            // Excludes border and padding, so the drawn border extends past this edge by
            // BorderWidth + Padding.
            get { return Position.Y + Size.Y; }
        }
        /// <summary>
        /// The absolute right edge of the button.
        /// </summary>
        public override float Right
        {
            get { return Position.X + Size.X; }
        }
        /// <summary>
        /// Updates the state of the button by using the mouse.
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Update(GameTime gameTime)
        {
            // The implicit conversion truncates position and rounds size. Hit testing uses the
            // whole border area, including padding, and compares it with mouse coordinates
            // directly.
            Rectangle adjustedArea = BorderArea;

            // Rectangle.Contains includes the left and top edges but not the right and bottom.
            if (adjustedArea.Contains(Microsoft.Xna.Framework.Input.Mouse.GetState().Position))
            {
                Highlighted = true;

                //we handle clicks here.
                if (Microsoft.Xna.Framework.Input.Mouse.GetState().LeftButton == ButtonState.Pressed && !_clicked)
                {
                    // Fires on the first Update that sees the button pressed over it. This
                    // includes a press that started elsewhere and was dragged onto the button.
                    _clicked = true;
                    // ButtonClickFunction must not be null.
                    ButtonClickFunction(this);
                }
                else if (Microsoft.Xna.Framework.Input.Mouse.GetState().LeftButton == ButtonState.Released && _clicked)
                {
                    // A release outside the button leaves the latch set. The next press over the
                    // button then does not fire until a release is seen over it.
                    _clicked = false;
                }
            }
            else
            {
                Highlighted = false;
            }

            if(Highlighted)
            {
                _currentBorderTexture = _selectedBorderTexture;
            }
            else
            {
                _currentBorderTexture = _unselectedBorderTexture;
            }
        }
        /// <summary>
        /// Draws the button.
        /// </summary>
        /// <param name="spriteBatch"></param>
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (Visible)
            {
                var adjustedArea = BorderArea;
                // The border texture fills the whole border area and the background covers only
                // Area, so the padding ring shows in the border colour.
                spriteBatch.Draw(_currentBorderTexture, adjustedArea, Color.White);
                spriteBatch.Draw(_backgroundTexture, Area, Color.White);
                var textArea = Font.MeasureString(Text);
                var textPosition = new Vector2();
                if (TextAlignment == eTextAlignment.Left)
                {
                    // Vertical placement is always the top plus TextPadding; only the horizontal
                    // position depends on alignment.
                    textPosition = new Vector2(this.Position.X + TextPadding, this.Position.Y + TextPadding);
                }
                else if (TextAlignment == eTextAlignment.Center)
                {
                    // Size.X 70 with text 60 wide puts the text 5 pixels in from the left.
                    textPosition = new Vector2(
                            this.Position.X + Size.X / 2 - textArea.X / 2,
                            this.Position.Y + TextPadding);
                }
                else if (TextAlignment == eTextAlignment.Right)
                {
                    // Right alignment uses no padding, so the text ends flush with the inner right
                    // edge.
                    textPosition = new Vector2(
                        this.Position.X + Size.X - textArea.X,
                        this.Position.Y + TextPadding);
                }
                spriteBatch.DrawString(Font, Text, textPosition, _textColour);
            }
        }

        /// <summary>
        /// Centers the button on the passed in panel.
        /// </summary>
        /// <param name="panel"></param>
        public void CenterOnPanel(Panel panel)
        {
            // Only X changes. Centring Size centres the border area around it too, so a panel at X
            // 0 and 200 wide, with an 80-wide button, gives Position.X 60.
            this.Position = new Vector2(panel.Position.X + (panel.Size.X / 2) - (this.Size.X / 2), this.Position.Y);
        }
        /// <summary>
        /// CenterOnScreen only center on the width of the screen as all buttons have static height.
        /// </summary>
        /// <param name="ScreenWidth"></param>
        public void CenterOnScreen(int ScreenWidth)
        {
            // ScreenWidth / 2 is integer division, so an odd width drops half a pixel: 801 gives
            // 400.
            this.Position = new Vector2((ScreenWidth / 2) - (this.Size.X / 2), this.Position.Y);
        }
        #endregion ------------

        #region Delegate -------------------
        /// <summary>
        /// Receives the button that was clicked, so one handler can serve several buttons.
        /// </summary>
        public delegate void ButtonPressDelegate(Button button);
        #endregion -------------------------
    }
}
