using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MonoGameUtilityLib.MenuSupport
{
    public class Image : BaseControl
    {
        private Camera _camera;
        public Texture2D DisplayImage
        {
            get;
            set;
        }
        public Vector2 Size
        {
            get;
            set;
        }
        /// <summary>
        /// DisplayImage is not set here and must be assigned before Draw.
        /// </summary>
        public Image(Camera camera, Vector2 size)
        {
            this.Size = size;
            _camera = camera;
        }

        /// <summary>
        /// Calculate right edge of control.
        /// </summary>
        public override float Right
        {
            get { return Position.X + Size.X; }
        }

        /// <summary>
        /// Calculate bottom edge of control.
        /// </summary>
        public override float Bottom
        {
            get { return Position.Y + Size.Y; }
        }

        /// <summary>
        /// Draw the Image with the provided Camera.
        /// </summary>
        /// <param name="spriteBatch"></param>
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Position and Size go to the camera unchanged. Right and Bottom use the same values
            // before any conversion the camera applies.
            var rect = _camera.ComputeWorldAreaToPixelRectangle(Position, Size, true);
            spriteBatch.Draw(DisplayImage, rect, Color.White);
        }
    }
}
