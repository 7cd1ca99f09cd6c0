/*
 * Horizontal text alignment options: left, centred or right.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MonoGameUtilityLib.MenuSupport
{
    public enum eTextAlignment
    {
        Left,
        Center,
        Right
    }
}
