/*
 * Draws text with one shared SpriteFont held in static properties, so the font must be set before
 * either print method is called, or they throw. A null colour falls back to DefaultFontColour.
 * PrintStatus always draws at pixel (5,5), while PrintStatusAt takes the position from the caller.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace MonoGameUtilityLib.GraphicsSupport
{
    public static class FontSupport
    {
        static public Color DefaultFontColour { get; set; }
        static public SpriteFont Font { get; set; }


        public static void LoadFont(SpriteFont font)
        {
            Font = font;
        }

        public static void PrintStatus(string message,Color? colour,SpriteBatch spriteBatch)
        {
            if(Font==null) 
                throw new Exception("Font has not been set");

            var colourToUse = ColourToUse(colour);

            spriteBatch.DrawString(Font,message,new Vector2(5,5),colourToUse);
        }
        public static void PrintStatusAt(Vector2 position, string message, Color? colour, SpriteBatch spriteBatch)
        {
            if (Font == null)
                throw new Exception("Font has not been set");

            var colourToUse = ColourToUse(colour);

            spriteBatch.DrawString(Font, message, position, colourToUse);
        }

        /// <summary>
        /// Returns the given colour, or DefaultFontColour when none is passed. That property keeps
        /// the all-zero, fully transparent Color until it is assigned, so text drawn before then is
        /// invisible.
        /// </summary>
        static private Color ColourToUse(Color? color)
        {
            Color colourToUse;
            if (color == null)
                colourToUse = DefaultFontColour;
            else
                colourToUse = color.Value;
            return colourToUse;
        }
    }
}
