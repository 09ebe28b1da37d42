/*
 * Shared static fields for textures, the font, the text colour and difficulty, which a skin class
 * overwrites when it publishes. SetSkin reads the saved skin choice, hands off to the matching
 * skin's LoadAndSet, then picks the difficulty label for the current language.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using PhantomEngine2D.BaseObjects;
using System.IO;

namespace halmavs2015
{
    public static class ContentData
    {
        public static int difficulty = 2;
        public readonly static int maxdifficulty = 6;
        public static Color TextColor = Color.White;
        public static SpriteFont font1;
        public static Texture2D dot;
        public static Texture2D smoke;
        public static Texture2D[] LoadingData_Tex;

        /// <summary>
        /// Доска
        /// </summary>
        public static Texture2D boardframe;
        public static Texture2D checker_white;
        public static Texture2D checker_black;
        public static Texture2D king_white;
        public static Texture2D king_black;
        public static Texture2D ga;
        public static Texture2D redhightlight;

        /// <summary>
        /// Главное меню
        /// </summary>
        public static Texture2D ms_bg;
        public static Texture2D ms_button_pvp;
        public static Texture2D ms_button_pvp_down;
        public static Texture2D ms_button_pve;
        public static Texture2D ms_button_pve_down;
        public static Texture2D ms_button_settings;
        public static Texture2D ms_button_settings_down;
        public static Texture2D ms_button_about;
        public static Texture2D ms_button_about_down;
        public static Texture2D ms_button_exit;
        public static Texture2D ms_button_exit_down;
        public static Texture2D pvp_button_return;
        public static Texture2D pvp_button_return_down;

        /// <summary>
        /// окно настроек
        /// </summary>
        public static Texture2D stng_button_BlackWhite;
        public static Texture2D stng_button_BlackWhite_down;
        public static Texture2D stng_button_Silver;
        public static Texture2D stng_button_Silver_down;
        public static Texture2D stng_button_Stone;
        public static Texture2D stng_button_Stone_down;
        public static Texture2D stng_button_Wood;
        public static Texture2D stng_button_Wood_down;
        public static Texture2D stng_button_Down;
        public static Texture2D stng_button_Down_down;
        public static Texture2D stng_button_Up;
        public static Texture2D stng_button_Up_down;
        public static Texture2D stng_bg;

        /// <summary>
        /// игровое окно
        /// </summary>
        public static Texture2D game_bg;
        public static Texture2D game_button_menu;
        public static Texture2D game_button_menu_down;
        public static Texture2D game_button_setting;
        public static Texture2D game_button_setting_down;
        public static Texture2D game_button_undo;
        public static Texture2D game_button_undo_down;
        public static Texture2D game_button_redo;
        public static Texture2D game_button_redo_down;

        /// <summary>
        /// окно победителя
        /// </summary>
        public static Texture2D winform_bg;
        internal static Texture2D whitewon;
        internal static Texture2D blackwon;
        internal static Texture2D blackwon2;

        internal static Texture2D ms_button_rateme;
        internal static Texture2D ms_button_rateme_down;
        internal static Texture2D ms_button_eng;
        internal static Texture2D ms_button_rus;

        #region set and load
        /// <summary>
        /// The skin choice is the first 32-bit integer in skin.sav: 0 selects BWSkinData, 1
        /// StoneSkinData, 2 WoodSkinData, and any other value falls back to BWSkinData. With no
        /// saved file, StoneSkinData is used. For example, a file holding 2 loads the wood skin,
        /// and one holding 7 loads black-and-white.
        /// </summary>
        internal static void SetSkin()
        {
            string fn = "skin.sav";
            if (FileSystemUtils.IsFileExist(fn))
            {
                MemoryStream ms = FileSystemUtils.load(fn);
                ms.Position = 0;
                int sk = new BinaryReader(ms).ReadInt32();
                // With BWSkinData, the first LoadAndSet call returns before its textures are
                // loaded. Its ContentData texture fields may therefore fill in after this method
                // has returned.
                switch (sk)
                {
                    case 0: BWSkinData.LoadAndSet(); break;
                    case 1: StoneSkinData.LoadAndSet(); break;
                    case 2: WoodSkinData.LoadAndSet(); break;
                    default: BWSkinData.LoadAndSet(); break;
                }
            }
            else
                StoneSkinData.LoadAndSet();
            // Chosen after the skin call, with the same rule as the skin captions: lang 1 gives
            // Russian, anything else English. LoadLang must have run first for this to match the
            // saved language.
            DifficultyText = DifficultyTextEn;
            if (Commons.lang == 1) DifficultyText = DifficultyTextRu;
        }

	#endregion

        /// <summary>
        /// Starts in English; SetSkin replaces it with one of the two fixed strings below.
        /// </summary>
        internal static string DifficultyText = "Difficulty";
        internal static string DifficultyTextEn = "Difficulty";
        internal static string DifficultyTextRu = "Сложность";
    }
}
