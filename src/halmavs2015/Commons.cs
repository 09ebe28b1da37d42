/*
 * Holds process-wide state in static fields: the game, content and graphics objects, the UI
 * language, load and ad flags, screen bounds and one shared Random. LoadLang restores the saved
 * language choice.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input.Touch;
using PhantomEngine2D.BaseObjects;
using Microsoft.Xna.Framework.Media;
using System.IO;

namespace halmavs2015
{
	internal static class Commons
	{
        //lang=0 english       lang=1 russian
        internal static short lang = 0;
		internal static Game Game;
		internal static ContentManager Content;
        public static GraphicsDevice GraphicsDevice;
        internal static SpriteBatch SpriteBatch;
        public static GraphicsDeviceManager GraphicsDeviceManager;

        public static bool ShowFSadds = false;
        public static bool IsDataLoaded = false;

        public static Rectangle ScreenSize;

        internal static Random r = new Random();

        /// <summary>
        /// Reads the language as a 16-bit integer from the start of lang.sav. Without that file,
        /// lang keeps its current value, which is 0 (English) by default. Must run before
        /// ContentData.SetSkin, which reads lang.
        /// </summary>
        internal static void LoadLang()
        {
            string fn = "lang.sav";
            if (FileSystemUtils.IsFileExist(fn))
            { 
                using(MemoryStream ms=FileSystemUtils.load(fn))
                {
                    ms.Position = 0;
                    BinaryReader br = new BinaryReader(ms);
                    lang = br.ReadInt16();
                }
            }
        }
	}
}
