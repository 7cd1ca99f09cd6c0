using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace MonoGameUtilityLib
{
    /// <summary>
    /// This class handles selecting the proper fonts for mobile on different resolutions.
    /// </summary>
    public class MobileFontHandler
    {
        #region Properties ---------------------------
        public SpriteFont SmallFont { get; set; }
        public SpriteFont MediumFont { get; set; }
        public SpriteFont LargeFont { get; set; }

        public float SmallFontLineHeight
        {
            // LineSpacing is an int, so this halves with integer division before widening to
            // float. A LineSpacing of 33 gives 16, not 16.5.
            get { return SmallFont.LineSpacing / 2; }
        }
        public float MediumFontLineHeight
        {
            get { return MediumFont.LineSpacing / 2; }
        }
        public float LargeFontLineHeight
        {
            get { return LargeFont.LineSpacing / 2; }
        }
        #endregion ----------------------------

        /// <summary>
        /// The filename prefix for the fonts we are loading.
        /// </summary>
        private string _filePrefix = "";
        /// <summary>
        /// Create the font handler and load appropriate fonts.
        /// </summary>
        /// <param name="content"></param>
        /// <param name="device"></param>
        /// <param name="filePrefix">The files should be the same name and followed by numbers indicating a resolution selection. ex:Segoe_32, Segoe_64</param>
        public MobileFontHandler(ContentManager content, GraphicsDevice device, string filePrefix = "Segoe")
        {
            // Must be set before RefreshFonts, which builds every asset name from it.
            _filePrefix = filePrefix;
            RefreshFonts(content, device);
        }

        /// <summary>
        /// Refreshes the font on the current font handler.
        /// </summary>
        /// <param name="content">ContentManager to load defaults from.</param>
        /// <param name="device">The device to query resolution from.</param>
        public void RefreshFonts(ContentManager content, GraphicsDevice device)
        {
            // The tier is chosen by viewport width, not height. Fonts stay as loaded until
            // RefreshFonts is called again, so call it after the viewport changes.
            var width = device.Viewport.Width;

            // A width up to 800 loads sizes 16/32/48, up to 1080 loads 32/48/64, and anything
            // wider loads 48/64/98. Each of these sizes must exist as a content asset for the
            // prefix.
            if (width <= 800)
            {
                SmallFont = content.Load<SpriteFont>(getFontPath(16));

                MediumFont = content.Load<SpriteFont>(getFontPath(32));

                LargeFont = content.Load<SpriteFont>(getFontPath(48));
            }
            else if (width <= 1080)
            {
                SmallFont = content.Load<SpriteFont>(getFontPath(32));

                MediumFont = content.Load<SpriteFont>(getFontPath(48));

                LargeFont = content.Load<SpriteFont>(getFontPath(64));
            }
            else
            {
                SmallFont = content.Load<SpriteFont>(getFontPath(48));

                MediumFont = content.Load<SpriteFont>(getFontPath(64));

                LargeFont = content.Load<SpriteFont>(getFontPath(98));
            }
        }

        private string getFontPath(int size)
        {
            // The default prefix and size 32 give "Fonts/Segoe_32".
            return "Fonts/" + _filePrefix + "_" + size.ToString();
        }
    }
}
