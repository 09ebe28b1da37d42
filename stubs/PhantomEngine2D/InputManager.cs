/*
 * Stand-in for the PhantomEngine2D input manager: the pointer as the game sees it in one frame. The
 * game feeds it once a frame; a press and a release are events of the frame in which they happen.
 */
using Microsoft.Xna.Framework;

namespace PhantomEngine2D.InputManagers
{
    public static class InputManager
    {
        static bool wasPressed;

        public static Point MousePosition { get; private set; }

        /// <summary>The button went down in this frame.</summary>
        public static bool IsMouseDown { get; private set; }

        /// <summary>The button came up in this frame.</summary>
        public static bool IsMouseUp { get; private set; }

        public static void Update(Point position, bool pressed)
        {
            MousePosition = position;
            IsMouseDown = pressed && !wasPressed;
            IsMouseUp = !pressed && wasPressed;
            wasPressed = pressed;
        }
    }
}
