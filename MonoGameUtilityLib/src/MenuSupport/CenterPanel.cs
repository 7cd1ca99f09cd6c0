/*
 * Keeps a panel horizontally centred on a fixed screen width by recomputing X, not Y, whenever
 * Size is set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MonoGameUtilityLib.MenuSupport
{
    /// <summary>
    /// A panel centered on the screen.
    /// </summary>
    public class CenterPanel : Panel
    {
        #region New Vars ------------------
        private int _screenWidth;
        #endregion -----------------

        public CenterPanel(int screenWidth, int yPosition, Vector2 size, int borderWidth, Color backgroundColour, Color BorderColour, GraphicsDevice graphicsDevice)
            : base(new Vector2((screenWidth / 2) - (size.X / 2), yPosition), size, borderWidth, backgroundColour, BorderColour, graphicsDevice)
        {
            _screenWidth = screenWidth;
            // Panel's constructor already sets Size through this override while _screenWidth is
            // still 0, which leaves X at minus half the width, so this second assignment
            // re-centres it.
            Size = size;
        }

        /// <summary>
        /// Automatically update the position when the size is updated.
        /// </summary>
        public override Vector2 Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                _size = value;
                // For example, a screen 800 wide and a panel 200 wide give X 300.
                Position = new Vector2((_screenWidth / 2) - (value.X / 2), Position.Y);
            }
        }
    }
}
