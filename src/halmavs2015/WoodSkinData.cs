/*
 * Loads the wood skin's textures once and then publishes them into ContentData, the shared set
 * that screens draw from. LoadAndSet is the entry point. On the first call it starts a worker
 * thread that runs Load and then sets Commons.IsDataLoaded, and on later calls it only runs
 * SetSkin. Load reads every asset from Commons.Content and ends by calling SetSkin. SetSkin copies
 * the textures and a text colour into ContentData, then calls SetLang when Commons.lang is 1,
 * which overwrites some button images with their _rus variants.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using System.Threading;

namespace halmavs2015
{
    public static class WoodSkinData
    {
        /// <summary>
        /// Holds the worker thread started by LoadAndSet. It is never joined here; the end of
        /// loading is signalled only through Commons.IsDataLoaded.
        /// </summary>
        static Thread LoadDataThread;

        /// <summary>
        /// Board frame and the four piece images, read from the "brd\\woodskin" asset folder and
        /// copied into ContentData at the end of SetSkin.
        /// </summary>
        public static Texture2D boardframe;
        public static Texture2D checker_white;
        public static Texture2D checker_black;
        public static Texture2D king_white;
        public static Texture2D king_black;

        /// <summary>
        /// Screen textures. The public fields are mirrored into ContentData by SetSkin. The private
        /// _rus fields are read only by SetLang, which puts them into ContentData in place of the
        /// matching public ones.
        /// </summary>
        public static Texture2D ms_bg;
        public static Texture2D ms_button_pvp;
        public static Texture2D ms_button_pvp_down;
        public static Texture2D ms_button_pve;
        static Texture2D ms_button_pve_rus;
        public static Texture2D ms_button_pve_down;
        public static Texture2D ms_button_settings;
        static Texture2D ms_button_settings_rus;
        public static Texture2D ms_button_settings_down;
        static Texture2D ms_button_rateme;
        static Texture2D ms_button_rateme_rus;
        static Texture2D ms_button_rateme_down;
        static Texture2D ms_button_eng;
        static Texture2D ms_button_rus;
        public static Texture2D ms_button_about;
        public static Texture2D ms_button_about_down;
        public static Texture2D ms_button_exit;
        public static Texture2D ms_button_exit_down;

        public static Texture2D pvp_button_return;
        static Texture2D pvp_button_return_rus;
        public static Texture2D pvp_button_return_down;

        public static Texture2D stng_bg;
        public static Texture2D stng_button_BlackWhite;
        static Texture2D stng_button_BlackWhite_rus;
        public static Texture2D stng_button_BlackWhite_down;
        public static Texture2D stng_button_Stone;
        static Texture2D stng_button_Stone_rus;
        public static Texture2D stng_button_Stone_down;
        public static Texture2D stng_button_Wood;
        static Texture2D stng_button_Wood_Rus;
        public static Texture2D stng_button_Wood_down;
        public static Texture2D stng_button_Silver;
        public static Texture2D stng_button_Silver_down;
        public static Texture2D stng_button_Down;
        public static Texture2D stng_button_Down_down;
        public static Texture2D stng_button_Up;
        public static Texture2D stng_button_Up_down;

        public static Texture2D game_bg;

        public static Texture2D game_button_menu;
        static Texture2D game_button_menu_rus;
        public static Texture2D game_button_menu_down;
        public static Texture2D game_button_setting;
        static Texture2D game_button_setting_rus;
        public static Texture2D game_button_setting_down;
        public static Texture2D game_button_undo;
        static Texture2D game_button_undo_rus;
        public static Texture2D game_button_undo_down;
        public static Texture2D game_button_redo;
        static Texture2D game_button_redo_rus;
        public static Texture2D game_button_redo_down;

        public static Texture2D winform_bg;

        /// <summary>
        /// Becomes true only on the last line of Load, after every asset has loaded and SetSkin has
        /// run. Both Load and LoadAndSet check it, so assets are read from content at most once per
        /// successful load. If any Content.Load call throws, the flag stays false.
        /// </summary>
        private static bool isloaded;

        /// <summary>
        /// Reads each texture by its asset path, relative to the root of the ContentManager in
        /// Commons.Content. When started by LoadAndSet it runs on the worker thread. An exception
        /// from a missing asset stops it before SetSkin, so neither isloaded nor
        /// Commons.IsDataLoaded becomes true.
        /// </summary>
        static void Load()
        {
            // Repeats the check in LoadAndSet, so a direct call after a completed load does
            // nothing instead of reloading and republishing.
            if (!isloaded)
            {
                // Board and piece assets live under "brd\\woodskin", while all screen art comes
                // from "woodskin\\form" and its subfolders.
                boardframe = Commons.Content.Load<Texture2D>("brd\\woodskin\\brd");
                checker_white = Commons.Content.Load<Texture2D>("brd\\woodskin\\cw");
                checker_black = Commons.Content.Load<Texture2D>("brd\\woodskin\\cb");
                king_white = Commons.Content.Load<Texture2D>("brd\\woodskin\\kw");
                king_black = Commons.Content.Load<Texture2D>("brd\\woodskin\\kb");
                ms_bg = Commons.Content.Load<Texture2D>("woodskin\\form\\main\\Form");
                ms_button_pve = Commons.Content.Load<Texture2D>("woodskin\\form\\main\\buttonPlayerVsComputer");
                ms_button_pve_rus = Commons.Content.Load<Texture2D>("woodskin\\form\\main\\buttonPlayerVsComputerRus");
                ms_button_pve_down = Commons.Content.Load<Texture2D>("woodskin\\form\\main\\buttonPlayerVsComputerDown");
                ms_button_settings = Commons.Content.Load<Texture2D>("woodskin\\form\\main\\buttonSettings");
                ms_button_settings_rus = Commons.Content.Load<Texture2D>("woodskin\\form\\main\\buttonSettingsRus");
                ms_button_settings_down = Commons.Content.Load<Texture2D>("woodskin\\form\\main\\buttonSettingsDown");
                ms_button_rateme = Commons.Content.Load<Texture2D>("woodskin\\form\\main\\buttonRateMe");
                ms_button_rateme_rus = Commons.Content.Load<Texture2D>("woodskin\\form\\main\\buttonRateMeRus");
                ms_button_rateme_down = Commons.Content.Load<Texture2D>("woodskin\\form\\main\\buttonRateMeDown");
                ms_button_eng = Commons.Content.Load<Texture2D>("woodskin\\form\\main\\buttonEn");
                ms_button_rus = Commons.Content.Load<Texture2D>("woodskin\\form\\main\\buttonRus");

                pvp_button_return = Commons.Content.Load<Texture2D>("woodskin\\form\\buttonReturn");
                pvp_button_return_rus = Commons.Content.Load<Texture2D>("woodskin\\form\\buttonReturnRus");
                pvp_button_return_down = Commons.Content.Load<Texture2D>("woodskin\\form\\buttonReturnDown");

                stng_bg = Commons.Content.Load<Texture2D>("woodskin\\form\\Settings\\FormSettings");
                stng_button_BlackWhite = Commons.Content.Load<Texture2D>("woodskin\\form\\Settings\\buttonDefStyle");
                stng_button_BlackWhite_rus = Commons.Content.Load<Texture2D>("woodskin\\form\\Settings\\buttonDefStyleRus");
                stng_button_BlackWhite_down = Commons.Content.Load<Texture2D>("woodskin\\form\\Settings\\buttonDefStyleDown");
                stng_button_Stone = Commons.Content.Load<Texture2D>("woodskin\\form\\Settings\\buttonStoneStyle");
                stng_button_Stone_rus = Commons.Content.Load<Texture2D>("woodskin\\form\\Settings\\buttonStoneStyleRus");
                stng_button_Stone_down = Commons.Content.Load<Texture2D>("woodskin\\form\\Settings\\buttonStoneStyleDown");
                stng_button_Wood = Commons.Content.Load<Texture2D>("woodskin\\form\\Settings\\buttonWoodStyle");
                stng_button_Wood_Rus = Commons.Content.Load<Texture2D>("woodskin\\form\\Settings\\buttonWoodStyleRus");
                stng_button_Wood_down = Commons.Content.Load<Texture2D>("woodskin\\form\\Settings\\buttonWoodStyleDown");
                stng_button_Up = Commons.Content.Load<Texture2D>("woodskin\\form\\Settings\\buttonUp");
                stng_button_Up_down = Commons.Content.Load<Texture2D>("woodskin\\form\\Settings\\buttonUpDown");
                stng_button_Down = Commons.Content.Load<Texture2D>("woodskin\\form\\Settings\\buttonDown");
                stng_button_Down_down = Commons.Content.Load<Texture2D>("woodskin\\form\\Settings\\buttonDownDown");

                game_bg = Commons.Content.Load<Texture2D>("woodskin\\form\\Game\\FormGame");

                game_button_menu = Commons.Content.Load<Texture2D>("woodskin\\form\\Game\\buttonGameMenu");
                game_button_menu_rus = Commons.Content.Load<Texture2D>("woodskin\\form\\Game\\buttonGameMenuRus");
                game_button_menu_down = Commons.Content.Load<Texture2D>("woodskin\\form\\Game\\buttonGameMenuDown");
                game_button_setting = Commons.Content.Load<Texture2D>("woodskin\\form\\Game\\buttonGameSettings");
                game_button_setting_rus = Commons.Content.Load<Texture2D>("woodskin\\form\\Game\\buttonGameSettingsRus");
                game_button_setting_down = Commons.Content.Load<Texture2D>("woodskin\\form\\Game\\buttonGameSettingsDown");
                game_button_undo = Commons.Content.Load<Texture2D>("woodskin\\form\\Game\\buttonGameUndo");
                game_button_undo_rus = Commons.Content.Load<Texture2D>("woodskin\\form\\Game\\buttonGameUndoRus");
                game_button_undo_down = Commons.Content.Load<Texture2D>("woodskin\\form\\Game\\buttonGameUndoDown");
                game_button_redo = Commons.Content.Load<Texture2D>("woodskin\\form\\Game\\buttonGameRedo");
                game_button_redo_rus = Commons.Content.Load<Texture2D>("woodskin\\form\\Game\\buttonGameRedoRus");
                game_button_redo_down = Commons.Content.Load<Texture2D>("woodskin\\form\\Game\\buttonGameRedoDown");

                winform_bg = Commons.Content.Load<Texture2D>("woodskin\\form\\Win\\FormWin");

                // Publishes to ContentData before the flag flips. By the time isloaded, and then
                // Commons.IsDataLoaded in LoadAndSet, read true, ContentData already refers to
                // these textures.
                SetSkin();
                isloaded = true;
            }
        }

        /// <summary>
        /// Overwrites the ContentData fields with this skin's values, replacing whatever a previous
        /// skin stored there. On the first load it runs on the worker thread; after that it runs on
        /// whichever thread calls LoadAndSet.
        /// </summary>
        static void SetSkin()
        {
            // The colour that screens pass to their TextBlocks; MainScreen reads
            // ContentData.TextColor for every label it builds.
            ContentData.TextColor = Color.SandyBrown;

            // Default-language images are all assigned first, so the language step below only has
            // to replace the ones that differ.
            ContentData.ms_bg = WoodSkinData.ms_bg;
            ContentData.ms_button_pvp = WoodSkinData.ms_button_pvp;
            ContentData.ms_button_pvp_down = WoodSkinData.ms_button_pvp_down;
            ContentData.ms_button_pve = WoodSkinData.ms_button_pve;
            ContentData.ms_button_pve_down = WoodSkinData.ms_button_pve_down;
            ContentData.ms_button_about = WoodSkinData.ms_button_about;
            ContentData.ms_button_about_down = WoodSkinData.ms_button_about_down;
            ContentData.ms_button_settings = WoodSkinData.ms_button_settings;
            ContentData.ms_button_settings_down = WoodSkinData.ms_button_settings_down;
            ContentData.ms_button_rateme = WoodSkinData.ms_button_rateme;
            ContentData.ms_button_rateme_down = WoodSkinData.ms_button_rateme_down;
            ContentData.ms_button_eng = WoodSkinData.ms_button_eng;
            ContentData.ms_button_rus = WoodSkinData.ms_button_rus;

            ContentData.pvp_button_return = WoodSkinData.pvp_button_return;
            ContentData.pvp_button_return_down = WoodSkinData.pvp_button_return_down;

            // The unqualified names here and below refer to the same static fields as the
            // WoodSkinData.-qualified ones above.
            ContentData.stng_bg = stng_bg;
            ContentData.stng_button_BlackWhite = WoodSkinData.stng_button_BlackWhite;
            ContentData.stng_button_BlackWhite_down = WoodSkinData.stng_button_BlackWhite_down;
            ContentData.stng_button_Stone = WoodSkinData.stng_button_Stone;
            ContentData.stng_button_Stone_down = WoodSkinData.stng_button_Stone_down;
            ContentData.stng_button_Wood = WoodSkinData.stng_button_Wood;
            ContentData.stng_button_Wood_down = WoodSkinData.stng_button_Wood_down;
            ContentData.stng_button_Silver = WoodSkinData.stng_button_Silver;
            ContentData.stng_button_Silver_down = WoodSkinData.stng_button_Silver_down;
            ContentData.stng_button_Down = WoodSkinData.stng_button_Down;
            ContentData.stng_button_Down_down = WoodSkinData.stng_button_Down_down;
            ContentData.stng_button_Up = WoodSkinData.stng_button_Up;
            ContentData.stng_button_Up_down = WoodSkinData.stng_button_Up_down;

            ContentData.game_bg = game_bg;

            ContentData.game_button_menu = game_button_menu;
            ContentData.game_button_menu_down = game_button_menu_down;
            ContentData.game_button_setting = game_button_setting;
            ContentData.game_button_setting_down = game_button_setting_down;
            ContentData.game_button_undo = game_button_undo;
            ContentData.game_button_undo_down = game_button_undo_down;
            ContentData.game_button_redo = game_button_redo;
            ContentData.game_button_redo_down = game_button_redo_down;

            ContentData.winform_bg = winform_bg;

            ContentData.boardframe = WoodSkinData.boardframe;
            ContentData.checker_white = WoodSkinData.checker_white;
            ContentData.checker_black = WoodSkinData.checker_black;
            ContentData.king_white = WoodSkinData.king_white;
            ContentData.king_black = WoodSkinData.king_black;

            // This must come after the default assignments, or the defaults would overwrite the
            // replacements. Any value of Commons.lang other than 1 keeps the default images.
            if (Commons.lang == 1)
            {
                SetLang();
            }
        }

        /// <summary>
        /// Replaces eleven ContentData entries with their _rus textures. The pressed (_down)
        /// images, backgrounds, language buttons and board textures are left as SetSkin set them,
        /// so both languages share them. It is only called from SetSkin, after the defaults are in
        /// place.
        /// </summary>
        static void SetLang()
        {
            ContentData.ms_button_pve = WoodSkinData.ms_button_pve_rus;
            ContentData.ms_button_settings = WoodSkinData.ms_button_settings_rus;
            ContentData.ms_button_rateme = WoodSkinData.ms_button_rateme_rus;
            ContentData.pvp_button_return = WoodSkinData.pvp_button_return_rus;
            ContentData.game_button_menu = WoodSkinData.game_button_menu_rus;
            ContentData.game_button_setting = WoodSkinData.game_button_setting_rus;
            ContentData.game_button_undo = WoodSkinData.game_button_undo_rus;
            ContentData.game_button_redo = WoodSkinData.game_button_redo_rus;
            ContentData.stng_button_BlackWhite = WoodSkinData.stng_button_BlackWhite_rus;
            ContentData.stng_button_Stone = WoodSkinData.stng_button_Stone_rus;
            ContentData.stng_button_Wood = WoodSkinData.stng_button_Wood_Rus;
        }

        /// <summary>
        /// On the first call, loading runs in the background and callers learn it has finished by
        /// polling Commons.IsDataLoaded. Once isloaded is true, the else branch only reapplies this
        /// skin and the current language to ContentData, synchronously and without touching
        /// IsDataLoaded.
        /// </summary>
        public static void LoadAndSet()
        {
            if (!isloaded)
            {
                // Cleared before the thread starts, so anything polling the flag sees false for
                // the whole time Load is running.
                Commons.IsDataLoaded = false;
                LoadDataThread = new Thread(new ThreadStart(() =>
                    {
                        Load();
                        // Set only after Load returns normally, which includes its SetSkin call,
                        // so true means ContentData is fully populated with this skin.
                        Commons.IsDataLoaded = true;
                    }));
                LoadDataThread.Start();
            }
            else
                SetSkin();
        }
    }
}
