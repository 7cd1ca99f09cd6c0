using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MonoGameUtilityLib.MenuSupport
{
    /// <summary>
    /// BaseControl implements all of the basic values that most controls should implement.
    /// </summary>
    public abstract class BaseControl
    {
        #region Private Vars --------------
        /// <summary>
        /// Controls start visible.
        /// </summary>
        private bool _visible = true;
        #endregion -----------

        #region Abstracts
        /// <summary>
        /// The absolute right edge of the control.
        /// </summary>
        public abstract float Right
        {
            // Each subclass computes Right and Bottom from its own size, while Left and Top come
            // straight from Position.
            get;
        }
        /// <summary>
        /// The absolute bottom edge of the control.
        /// </summary>
        public abstract float Bottom
        {
            get;
        }
        /// <summary>
        /// All controls must implement their own draw function.
        /// </summary>
        /// <param name="spriteBatch"></param>
        public abstract void Draw(SpriteBatch spriteBatch);
        #endregion

        #region Properties
        /// <summary>
        /// The relative position of the control.
        /// </summary>
        public Vector2 Position { get; set; }
        /// <summary>
        /// The left edge of the control.
        /// </summary>
        public float Left 
        {
            get
            {
                return Position.X;
            }
        }
        /// <summary>
        /// The top edge of the control.
        /// </summary>
        public float Top
        {
            get
            {
                return Position.Y;
            }
        }
        /// <summary>
        /// Is the control visible.
        /// </summary>
        public bool Visible
        {
            get 
            {
                return _visible;
            }
            set
            {
                // Nothing here skips Update for a hidden control; each Draw override checks
                // Visible itself.
                _visible = value;
            }
        }
        #endregion

        /// <summary>
        /// Updates the control.
        /// </summary>
        /// <param name="gameTime"></param>
        public virtual void Update(GameTime gameTime)
        {

        }
    }
}
