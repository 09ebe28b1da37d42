/*
 * Stand-in for the PhantomEngine2D screen manager, which no package registry serves: a list of named
 * screens of which one is active, updated and drawn at a time.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace PhantomEngine2D.ScreenManager
{
    public abstract class Screen
    {
        public string Name { get; private set; }

        protected Screen(string name)
        {
            Name = name;
        }

        public virtual bool OnActivateScreen()
        {
            return true;
        }

        public virtual void OnDeactivateScreen()
        {
        }

        public virtual void Update(GameTime gameTime)
        {
        }

        public virtual void Draw(GameTime gameTime)
        {
        }
    }

    public static class ScreenManager
    {
        static readonly List<Screen> screens = new List<Screen>();
        static Screen previous;

        public static Screen ActiveScreen { get; private set; }

        public static void AddScreen(Screen screen)
        {
            screens.Add(screen);
        }

        /// <summary>
        /// Deactivates the current screen and activates the named one; the screen left becomes the
        /// previous screen. An unknown name changes nothing.
        /// </summary>
        public static void ActivateScreenByName(string name)
        {
            Screen next = screens.Find(s => s.Name == name);
            if (next == null)
                return;
            if (ActiveScreen != null)
                ActiveScreen.OnDeactivateScreen();
            previous = ActiveScreen;
            ActiveScreen = next;
            next.OnActivateScreen();
        }

        public static string GetPreviousScreenName()
        {
            return previous == null ? null : previous.Name;
        }

        public static void ActivatePreviousScreen()
        {
            if (previous != null)
                ActivateScreenByName(previous.Name);
        }

        public static void Update(GameTime gameTime)
        {
            if (ActiveScreen != null)
                ActiveScreen.Update(gameTime);
        }

        public static void Draw(GameTime gameTime)
        {
            if (ActiveScreen != null)
                ActiveScreen.Draw(gameTime);
        }
    }
}
