using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MonoGameUtilityLib.MenuSupport
{
    public class Label : BaseControl
    {
        #region Properties ----------------
        /// <summary>
        /// The text to display.
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// The font of the label.
        /// </summary>
        public SpriteFont Font { get; set; }
        /// <summary>
        /// The colour to draw the font.
        /// </summary>
        public Color Color { get; set; }
        /// <summary>
        /// Return the absolute right of the label.
        /// </summary>
        public override float Right
        {
            // Measures the text on every call, so Font and Text must be set.
            get { return Position.X + MeasureLabel().X; }
        }

        /// <summary>
        /// Return the absolute bottom of the label.
        /// </summary>
        public override float Bottom
        {
            get { return Position.Y + MeasureLabel().Y; }
        }
        #endregion ------------------

        #region Constructors ---------------
        public Label(string text, Vector2 position, SpriteFont font, Color fontColor)
        {
            Text = text;
            Position = position;
            Font = font;
            this.Color = fontColor;

        }
        /// <summary>
        /// Construct a black label.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="position"></param>
        /// <param name="font"></param>
        public Label(string text, Vector2 position, SpriteFont font)
        {
            Text = text;
            Position = position;
            Font = font;

            // Color.Black resolves to the type's static member, even though the class also has a
            // Color property.
            this.Color = Color.Black;
        }
        #endregion -------------------------

        /// <summary>
        /// Draws the label.
        /// </summary>
        /// <param name="spriteBatch"></param>
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (Visible)
            {
                // Position is the top-left of the text, with no padding or background.
                spriteBatch.DrawString(Font, Text, Position, Color);
            }
        }

        /// <summary>
        /// Centers the label inside the provided panel.
        /// </summary>
        /// <param name="panel"></param>
        public void CenterOnPanel(Panel panel)
        {
            // Only X changes. A panel at X 100 and 400 wide, with text 120 wide, gives X 240.
            this.Position = new Vector2(panel.Position.X + (panel.Size.X / 2) - (MeasureLabel().X / 2), this.Position.Y);
        }
        /// <summary>
        /// Centers the label based on the provided screen width.
        /// </summary>
        /// <param name="screenWidth"></param>
        public void CenterOnScreen(int screenWidth)
        {
            // screenWidth / 2 is integer division. A width of 1080 with text 200 wide gives X 440.
            this.Position = new Vector2((screenWidth / 2) - (MeasureLabel().X / 2), this.Position.Y);
        }

        /// <summary>
        /// Measures the size of the label to built a relative size.
        /// </summary>
        /// <returns></returns>
        public Vector2 MeasureLabel()
        {
            // Multi-line text measures as the widest line by the total height of all lines.
            return Font.MeasureString(Text);
        }
    }
}
