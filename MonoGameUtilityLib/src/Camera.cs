using Microsoft.Xna.Framework;

namespace MonoGameUtilityLib
{
    /// <summary>
    /// Maps world units to screen pixels. The world shown is a fixed number of units wide, so the
    /// scale is ScreenWidth / VisibleWorldWidth and the visible height follows the screen's shape.
    /// </summary>
    public class Camera
    {
        #region Properties -----------------
        public int ScreenWidth { get; private set; }
        public int ScreenHeight { get; private set; }
        /// <summary>
        /// The fixed width of the world on screen, in world units.
        /// </summary>
        public int VisibleWorldWidth { get; private set; }
        /// <summary>
        /// The screen height in world units: 800 pixels at 480 / 300 gives 500.
        /// </summary>
        public int VisibleWorldHeight
        {
            get { return (int)(ScreenHeight / Scale); }
        }
        /// <summary>
        /// Pixels per world unit.
        /// </summary>
        public float Scale
        {
            get { return (float)ScreenWidth / VisibleWorldWidth; }
        }
        #endregion ------------------

        public Camera(int screenWidth, int screenHeight, int visibleWorldWidth)
        {
            ScreenWidth = screenWidth;
            ScreenHeight = screenHeight;
            VisibleWorldWidth = visibleWorldWidth;
        }

        /// <summary>
        /// Converts a world area to pixels. The camera never moves, so user interface areas and
        /// world areas map the same way.
        /// </summary>
        /// <param name="position"></param>
        /// <param name="size"></param>
        /// <param name="isUserInterface"></param>
        public RectangleF ComputeWorldAreaToPixelRectangle(Vector2 position, Vector2 size, bool isUserInterface)
        {
            return new RectangleF(position.X * Scale, position.Y * Scale, size.X * Scale, size.Y * Scale);
        }
    }
}
