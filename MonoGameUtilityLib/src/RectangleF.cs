/*
 * Holds a float rectangle for control areas, with edges, position and size derived from X, Y,
 * Width and Height. It also offers overlap and point tests, and an implicit conversion to an
 * integer Rectangle for drawing and mouse hit tests.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MonoGameUtilityLib
{
    public class RectangleF
    {
        #region Public Vars ------------------
        /// <summary>
        /// Fields are public and mutable, and edges, Position and Size are computed from them on
        /// each read, so changes show up at once.
        /// </summary>
        public float X;
        public float Y;
        public float Width;
        public float Height;
        #endregion ---------------------------

        /// <summary>
        /// Constructs a rectangle.
        /// </summary>
        /// <param name="x">Left</param>
        /// <param name="y">Top</param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public RectangleF(float x, float y, float width, float height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }
        public float Top
        {
            get
            {
                return Y;
            }
        }
        public float Bottom
        {
            get
            {
                return Y + Height;
            }
        }
        public float Left
        {
            get
            {
                return X;
            }
        }
        public float Right
        {
            get
            {
                return X + Width;
            }
        }
        public Vector2 Position
        {
            get
            {
                return new Vector2(X, Y);
            }
        }
        public Vector2 Size
        {
            get
            {
                return new Vector2(Width, Height);
            }
        }
        /// <summary>
        /// Check if the rectangle intersects with another.
        /// </summary>
        /// <param name="OtherRect"></param>
        /// <returns></returns>
        public bool Intersects(RectangleF OtherRect)
        {
            // Comparisons are strict, so rectangles that only share an edge do not intersect:
            // (0,0,10,10) and (10,0,5,5) fail because Right 10 is not greater than Left 10.
            if(Left < OtherRect.Right && Right > OtherRect.Left && Top < OtherRect.Bottom && Bottom > OtherRect.Top)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Check if the rectangle contains a point.
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public bool Contains(Vector2 point)
        {
            // Both ends are inclusive, so the point (10,10) lies inside (0,0,10,10).
            if (point.X >= X && point.X <= X + Width &&
                point.Y >= Y && point.Y <= Y + Height)
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Converts this rectangle to a monogame rectangle.
        /// </summary>
        /// <param name="rect"></param>
        /// <returns></returns>
        public static implicit operator Rectangle(RectangleF rect)
        {
            // X and Y are truncated toward zero, while width and height are rounded by adding 0.5
            // first, so (1.7, 2.2, 9.5, 4.4) becomes (1, 2, 10, 4). Button's mouse hit test goes
            // through this conversion.
            return new Rectangle((int)(rect.X), (int)(rect.Y), (int)(rect.Width + 0.5f), (int)(rect.Height + 0.5f));
        }

        public override string ToString()
        {
            return ("{X:" + X.ToString() +
                         " Y:" + Y.ToString() +
                         " Width:" + Width.ToString() +
                         " Height: " + Height.ToString() + "}");
        }
    }
}
