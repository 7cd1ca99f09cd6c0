// STAND-IN for the phone's touch screen. On the desktop MonoGame's DesktopGL build never feeds the
// mouse into TouchPanel, so this component turns the left mouse button into touch events (pressed,
// moved while held, released) through TouchPanel's internal AddEvent. Not part of the phone game.
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace DoggyDash.Stubs
{
    /// <summary>
    /// Feeds the left mouse button into TouchPanel as touch id 0, once per frame.
    /// </summary>
    public class MouseTouchPanel : GameComponent
    {
        private static readonly MethodInfo _addEvent = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.Static | BindingFlags.NonPublic, null,
            new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2), typeof(bool) }, null);
        private bool _wasPressed;

        public MouseTouchPanel(Game game)
            : base(game)
        {
            TouchPanel.EnableMouseTouchPoint = true;
        }

        public override void Update(GameTime gameTime)
        {
            MouseState mouse = Mouse.GetState();
            bool pressed = mouse.LeftButton == ButtonState.Pressed;
            if (pressed || _wasPressed)
            {
                TouchLocationState state = !_wasPressed ? TouchLocationState.Pressed : pressed ? TouchLocationState.Moved : TouchLocationState.Released;
                _addEvent.Invoke(null, new object[] { 0, state, mouse.Position.ToVector2(), true });
            }
            _wasPressed = pressed;
        }
    }
}
