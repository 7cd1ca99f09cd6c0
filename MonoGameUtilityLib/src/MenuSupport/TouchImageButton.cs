/*
 * A touch-driven image button. It maps its world-space Position and Size to a pixel rectangle
 * through the camera, and uses that rectangle both to draw the image and to test touches. Update
 * reads TouchSupporter.Me, so that instance must exist and be updated first. A touch pressed or
 * moved inside the area tints the image grey, and a touch released inside it calls PressFunction.
 * The tint goes back to white on any update with no touch held inside.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using MonoGameUtilityLib.InputSupport;
using System;
using System.Linq;

namespace MonoGameUtilityLib.MenuSupport
{
    public class TouchImageButton : BaseControl
    {
        private Camera _camera;
        private Color _drawColour = Color.White;
        public Vector2 Size { get; set; }
        public Texture2D BackgroundImage { get; set; }

        public RectangleF AreaF{ get { return new RectangleF(Position.X,Position.Y,Size.X,Size.Y); } }
        public Button.ButtonPressDelegate PressFunction { get; set; }

        public TouchImageButton(Camera camera, Vector2 size)
        {
            _camera = camera;
            Size = size;
        }

        public override float Right
        {
            get { return Position.X + Size.X; }
        }

        public override float Bottom
        {
            get { return Position.Y + Size.Y; }
        }


        public override void Draw(SpriteBatch spriteBatch)
        {
            var pixelArea = _camera.ComputeWorldAreaToPixelRectangle(Position, Size, true);
            spriteBatch.Draw(BackgroundImage, pixelArea, _drawColour);
        }

        public override void Update(GameTime gameTime)
        {
            var touchDown = false;
            var pixelArea = _camera.ComputeWorldAreaToPixelRectangle(Position, Size,false);
            foreach (var aTouch in TouchSupporter.Me.Touches)
            {
                if(aTouch.State == TouchLocationState.Moved || aTouch.State == TouchLocationState.Pressed )
                {
                    // Touch positions are in pixels, which is why the hit test uses the
                    // camera-converted rectangle instead of the world-space AreaF.
                    if( pixelArea.Contains(aTouch.Position))
                    {

                        _drawColour = Color.Gray;
                        touchDown = true;
                        continue;
                    }
                }
                if (aTouch.State == TouchLocationState.Released && pixelArea.Contains(aTouch.Position))
                {
                    PressFunction.Invoke(null);
                }
            }
            // Without this reset, the button would stay grey after the finger lifts or slides off.
            if(!touchDown)
            {
                _drawColour = Color.White;
            }
        }
    }
}
