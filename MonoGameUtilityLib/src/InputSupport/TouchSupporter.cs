/*
 * Keeps the latest touch-panel snapshot and exposes the most recently constructed instance through
 * the static Me. Update must run each frame before Touches or the indexer are read, or they return
 * stale or empty data.
 */
using Microsoft.Xna.Framework.Input.Touch;

namespace MonoGameUtilityLib.InputSupport
{
    public class TouchSupporter
    {
        static public TouchSupporter Me { get; private set; }
        public TouchCollection Touches { get; private set; }

        public TouchSupporter()
        {
            Me = this;
        }

        public void Update()
        {
            Touches = TouchPanel.GetState();
        }
        public TouchLocation this[int index]
        {
            get
            {
                return Touches[index];
            }
        }


    }
}
