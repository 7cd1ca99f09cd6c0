/*
 * Helpers for drawing flat shapes. One builds a 1x1 texture of a single colour, and the other
 * draws a rectangle's border as four stretched strips of a texture.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MonoGameUtilityLib.GraphicsSupport
{
    public static class TextureSupport
    {
        static public Texture2D CreateSinglePixelTexture(GraphicsDevice device, Color colour)
        {
            var texture = new Texture2D(device, 1, 1);
            texture.SetData(new Color[] { colour });
            return texture;
        }

        public static void DrawRectangleBorder(SpriteBatch spriteBatch, Rectangle area, Texture2D borderTexture, int borderWidth)
        {
            // The strips sit outside the area and overlap at the corners. For example, area
            // (10,10,100,50) with width 2 gives top (8,8,104,2), left (8,8,2,54), bottom
            // (8,60,104,2) and right (110,8,2,54).
            var top = new RectangleF(area.X - borderWidth, area.Y - borderWidth, area.Width + borderWidth*2, borderWidth);
            var left = new RectangleF(area.X - borderWidth, area.Y - borderWidth, borderWidth, area.Height + borderWidth*2);
            var bottom = new RectangleF(area.X - borderWidth, area.Y + area.Height, area.Width + borderWidth * 2, borderWidth);
            var right = new RectangleF(area.X + area.Width, area.Y - borderWidth, borderWidth, area.Height + borderWidth * 2);

            // A white tint leaves the texture's own colours unchanged.
            spriteBatch.Draw(borderTexture, top,Color.White);
            spriteBatch.Draw(borderTexture, left, Color.White);
            spriteBatch.Draw(borderTexture, bottom, Color.White);
            spriteBatch.Draw(borderTexture, right, Color.White);
        }
    }
}
