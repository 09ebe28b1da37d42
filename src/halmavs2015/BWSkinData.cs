/*
 * Loads the black-and-white skin's textures from the content manager once and publishes them into
 * the shared ContentData fields. LoadAndSet is the entry point. On its first call it clears
 * Commons.IsDataLoaded and runs Load on a new background thread; on later calls it only
 * republishes the textures already held. Load fills this class's own static fields, then calls
 * SetSkin, which copies them into ContentData; when Commons.lang is 1, SetLang then swaps in the
 * Russian-captioned buttons. The isloaded flag alone decides between loading and republishing.
 */
using Microsoft.Xna.Framework.Graphics;
using System.Threading;

namespace halmavs2015
{
    public static class BWSkinData
    {

        /// <summary>
        /// Set to true only at the very end of Load, after every texture is loaded and SetSkin has
        /// run. Until then, LoadAndSet treats the skin as not loaded and starts a loading thread.
        /// </summary>
        static bool isloaded = false;
        /// <summary>
        /// Доска
        /// </summary>
        public static Texture2D boardframe;
        public static Texture2D checker_white;
        public static Texture2D checker_black;
        public static Texture2D king_white;
        public static Texture2D king_black;
        /// <summary>
        /// Keeps the thread started by LoadAndSet. Nothing in this class joins or waits on it; the
        /// only completion signal is Commons.IsDataLoaded turning true.
        /// </summary>
        static System.Threading.Thread LoadDataThread;

        /// <summary>
        /// Главное меню
        /// </summary>
        public static Texture2D ms_bg;
        public static Texture2D ms_button_pvp;
        public static Texture2D ms_button_pvp_down;
        public static Texture2D ms_button_pve;
        /// <summary>
        /// Russian-captioned textures like this one stay private. They reach ContentData only
        /// through SetLang, which puts them in place of the English texture for the same button.
        /// </summary>
        static Texture2D ms_button_pve_rus;
        /// <summary>
        /// Pressed (_down) textures have no Russian counterpart, so the same pressed image serves
        /// both languages.
        /// </summary>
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

        /// <summary>
        /// окно настроек
        /// </summary>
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
        
        public static Texture2D stng_bg;
        public static Texture2D stng_button_Down;
        public static Texture2D stng_button_Down_down;
        public static Texture2D stng_button_Up;
        public static Texture2D stng_button_Up_down;

        /// <summary>
        /// игровое окно
        /// </summary>
       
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

        /// <summary>
        /// окно победителя
        /// </summary>
        
        public static Texture2D winform_bg;




        #region load and set
        /// <summary>
        /// Runs on the background thread started by LoadAndSet. Each Content.Load call reads one
        /// asset by its content path. The isloaded check turns a repeat call into a no-op once a
        /// full load has finished. If any load throws, the lines after it never run, so isloaded
        /// and Commons.IsDataLoaded both stay false.
        /// </summary>
        private static void Load()
        {           
            if (!isloaded)
            {
               
                // Board and piece textures come from the brd folder. Every other asset below comes
                // from under bw\\form, grouped by screen: Main, Settings, Game and Win.
                boardframe = Commons.Content.Load<Texture2D>("brd\\brd");
                checker_white = Commons.Content.Load<Texture2D>("brd\\cw");
                checker_black = Commons.Content.Load<Texture2D>("brd\\cb");
                king_white = Commons.Content.Load<Texture2D>("brd\\kw");
                king_black = Commons.Content.Load<Texture2D>("brd\\kb");
                ms_bg = Commons.Content.Load<Texture2D>("bw\\form\\Main\\FormBlackWhite");


                // Each captioned button is loaded as a triple: the English image, the Russian
                // image (Rus suffix) and the pressed image (Down suffix).
                ms_button_pve = Commons.Content.Load<Texture2D>("bw\\form\\Main\\buttonPlayerVsComputer");
                ms_button_pve_rus = Commons.Content.Load<Texture2D>("bw\\form\\Main\\buttonPlayerVsComputerRus");
                ms_button_pve_down = Commons.Content.Load<Texture2D>("bw\\form\\Main\\buttonPlayerVsComputerDown");
                ms_button_about = Commons.Content.Load<Texture2D>("bw\\form\\Main\\buttonAbout");
                ms_button_about_down = Commons.Content.Load<Texture2D>("bw\\form\\Main\\buttonAboutDown");
                ms_button_settings = Commons.Content.Load<Texture2D>("bw\\form\\Main\\buttonSettings");
                ms_button_settings_rus = Commons.Content.Load<Texture2D>("bw\\form\\Main\\buttonSettingsRus");
                ms_button_settings_down = Commons.Content.Load<Texture2D>("bw\\form\\Main\\buttonSettingsDown");
           
                ms_button_rateme = Commons.Content.Load<Texture2D>("bw\\form\\Main\\buttonRateMe");
                ms_button_rateme_rus = Commons.Content.Load<Texture2D>("bw\\form\\Main\\buttonRateMeRus");
                ms_button_rateme_down = Commons.Content.Load<Texture2D>("bw\\form\\Main\\buttonRateMeDown");

                // The two language buttons have one image each and no pressed state.
                ms_button_eng = Commons.Content.Load<Texture2D>("bw\\form\\Main\\buttonEn");
                ms_button_rus = Commons.Content.Load<Texture2D>("bw\\form\\Main\\buttonRus");

                // The return button sits directly under bw\\form rather than in a screen
                // subfolder.
                pvp_button_return = Commons.Content.Load<Texture2D>("bw\\form\\buttonReturn");
                pvp_button_return_rus = Commons.Content.Load<Texture2D>("bw\\form\\buttonReturnRus");
                pvp_button_return_down = Commons.Content.Load<Texture2D>("bw\\form\\buttonReturnDown");

                stng_bg = Commons.Content.Load<Texture2D>("bw\\form\\Settings\\FormSettings");

                stng_button_BlackWhite = Commons.Content.Load<Texture2D>("bw\\form\\Settings\\buttonDefStyle");
                stng_button_BlackWhite_rus = Commons.Content.Load<Texture2D>("bw\\form\\Settings\\buttonDefStyleRus");
                stng_button_BlackWhite_down = Commons.Content.Load<Texture2D>("bw\\form\\Settings\\buttonDefStyleDown");

                stng_button_Stone = Commons.Content.Load<Texture2D>("bw\\form\\Settings\\buttonStoneStyle");
                stng_button_Stone_rus = Commons.Content.Load<Texture2D>("bw\\form\\Settings\\buttonStoneStyleRus");
                stng_button_Stone_down = Commons.Content.Load<Texture2D>("bw\\form\\Settings\\buttonStoneStyleDown");
                
                stng_button_Wood = Commons.Content.Load<Texture2D>("bw\\form\\Settings\\buttonWoodStyle");
                stng_button_Wood_Rus = Commons.Content.Load<Texture2D>("bw\\form\\Settings\\buttonWoodStyleRus");
                stng_button_Wood_down = Commons.Content.Load<Texture2D>("bw\\form\\Settings\\buttonWoodStyleDown");

                stng_button_Up = Commons.Content.Load<Texture2D>("bw\\form\\Settings\\buttonUp");
                stng_button_Up_down = Commons.Content.Load<Texture2D>("bw\\form\\Settings\\buttonUpDown");

                stng_button_Down = Commons.Content.Load<Texture2D>("bw\\form\\Settings\\buttonDown");
                stng_button_Down_down = Commons.Content.Load<Texture2D>("bw\\form\\Settings\\buttonDownDown");

                game_bg = Commons.Content.Load<Texture2D>("bw\\form\\Game\\FormGame");
               
                game_button_menu = Commons.Content.Load<Texture2D>("bw\\form\\Game\\buttonGameMenu");
                game_button_menu_rus = Commons.Content.Load<Texture2D>("bw\\form\\Game\\buttonGameMenuRus");
                game_button_menu_down = Commons.Content.Load<Texture2D>("bw\\form\\Game\\buttonGameMenuDown");

                game_button_setting = Commons.Content.Load<Texture2D>("bw\\form\\Game\\buttonGameSettings");
                game_button_setting_rus = Commons.Content.Load<Texture2D>("bw\\form\\Game\\buttonGameSettingsRus");
                game_button_setting_down = Commons.Content.Load<Texture2D>("bw\\form\\Game\\buttonGameSettingsDown");

                game_button_undo = Commons.Content.Load<Texture2D>("bw\\form\\Game\\buttonGameUndo");
                game_button_undo_rus = Commons.Content.Load<Texture2D>("bw\\form\\Game\\buttonGameUndoRus");
                game_button_undo_down = Commons.Content.Load<Texture2D>("bw\\form\\Game\\buttonGameUndoDown");

                game_button_redo = Commons.Content.Load<Texture2D>("bw\\form\\Game\\buttonGameRedo");
                game_button_redo_rus = Commons.Content.Load<Texture2D>("bw\\form\\Game\\buttonGameRedoRus");
                game_button_redo_down  = Commons.Content.Load<Texture2D>("bw\\form\\Game\\buttonGameRedoDown");


                winform_bg = Commons.Content.Load<Texture2D>("bw\\form\\Win\\FormWin");

          
                // SetSkin runs inside the loading thread and before isloaded is set. So by the
                // time the thread sets Commons.IsDataLoaded to true, ContentData already holds
                // this skin's textures.
                SetSkin();
                isloaded = true;
            }
        }
        /// <summary>
        /// Publishes the skin by overwriting each ContentData field listed below with this class's
        /// reference, so whichever skin publishes last is the one in effect. The board and piece
        /// textures are published together with the screen textures.
        /// </summary>
        private static void SetSkin()
        {
            // The text colour is set on every publish, not only on the first load, so a later
            // LoadAndSet call also restores it.
            ContentData.TextColor = Microsoft.Xna.Framework.Color.White;
            
            /// <summary>
            /// Главное меню
            /// </summary>
            ContentData.ms_bg = ms_bg;
            ContentData.ms_button_pvp = ms_button_pvp;
            ContentData.ms_button_pvp_down = ms_button_pvp_down;
            ContentData.ms_button_pve = ms_button_pve;
            ContentData.ms_button_pve_down = ms_button_pve_down;
            ContentData.ms_button_about = ms_button_about;
            ContentData.ms_button_about_down = ms_button_about_down;
            ContentData.ms_button_settings = ms_button_settings;
            ContentData.ms_button_settings_down = ms_button_settings_down;
            ContentData.ms_button_rateme = ms_button_rateme;
            ContentData.ms_button_rateme_down = ms_button_rateme_down;
            ContentData.ms_button_eng = ms_button_eng;
            ContentData.ms_button_rus = ms_button_rus;
            ContentData.pvp_button_return = pvp_button_return;
            ContentData.pvp_button_return_down = pvp_button_return_down;

            /// <summary>
            /// окно настроек
            /// </summary>
            ContentData.stng_button_BlackWhite = stng_button_BlackWhite;
            ContentData.stng_button_BlackWhite_down = stng_button_BlackWhite_down;
            
            ContentData.stng_button_Stone = stng_button_Stone;
            ContentData.stng_button_Stone_down = stng_button_Stone_down;
            
            ContentData.stng_button_Wood = stng_button_Wood;
            ContentData.stng_button_Wood_down = stng_button_Wood_down;
            
            ContentData.stng_button_Silver = stng_button_Silver;
            ContentData.stng_button_Silver_down = stng_button_Silver_down;

            ContentData.stng_bg = stng_bg;
            ContentData.stng_button_Down = stng_button_Down;
            ContentData.stng_button_Down_down = stng_button_Down_down;
            ContentData.stng_button_Up = stng_button_Up;
            ContentData.stng_button_Up_down = stng_button_Up_down;

            /// <summary>
            /// игровое окно
            /// </summary>
           
            ContentData.game_bg = game_bg;
            ContentData.game_button_menu = game_button_menu;
            ContentData.game_button_menu_down = game_button_menu_down;
            ContentData.game_button_setting = game_button_setting;
            ContentData.game_button_setting_down = game_button_setting_down;
            ContentData.game_button_undo = game_button_undo;
            ContentData.game_button_undo_down = game_button_undo_down;
            ContentData.game_button_redo = game_button_redo;
            ContentData.game_button_redo_down = game_button_redo_down;

            /// <summary>
            /// окно победителя
            /// </summary>
            
            ContentData.winform_bg = winform_bg;

            /// <summary>
            /// доска
            /// </summary>

            ContentData.boardframe = boardframe;
            ContentData.checker_white = checker_white;
            ContentData.checker_black = checker_black;
            ContentData.king_white = king_white;
            ContentData.king_black = king_black;

            // SetLang must come after the English assignments above; if it ran first, those
            // assignments would overwrite its Russian textures. Any lang value other than 1 keeps
            // English.
            if (Commons.lang == 1) SetLang();
        }
        /// <summary>
        /// Replaces only the normal-state captioned textures in ContentData with their Russian
        /// versions. Pressed textures, backgrounds and board pieces stay as SetSkin left them. It
        /// depends on Load having already filled the _rus fields, which holds because it is reached
        /// only through SetSkin.
        /// </summary>
        static void SetLang()
        {
            ContentData.ms_button_pve = ms_button_pve_rus;
            ContentData.ms_button_settings = ms_button_settings_rus;
            ContentData.ms_button_rateme = ms_button_rateme_rus;

            ContentData.pvp_button_return = pvp_button_return_rus;

            ContentData.game_button_menu = game_button_menu_rus;
            ContentData.game_button_setting = game_button_setting_rus;
            ContentData.game_button_undo = game_button_undo_rus;
            ContentData.game_button_redo = game_button_redo_rus;

            ContentData.stng_button_BlackWhite = stng_button_BlackWhite_rus;
            ContentData.stng_button_Stone = stng_button_Stone_rus;
            ContentData.stng_button_Wood = stng_button_Wood_Rus;
        }

        /// <summary>
        /// Can be called again, for example when this skin is chosen once more. The first call
        /// loads asynchronously and returns at once; later calls republish synchronously. While the
        /// thread runs, ContentData still holds whatever was published before, and
        /// Commons.IsDataLoaded stays false until this skin's textures are in place.
        /// </summary>
        public static void LoadAndSet()
        {
            if (!isloaded)
            {
                // Cleared before the thread starts, so a true value left over from an earlier load
                // is not seen while this load is still running.
                Commons.IsDataLoaded = false;
                LoadDataThread = new Thread(new ThreadStart(() =>
                {
                    BWSkinData.Load();

                    Commons.IsDataLoaded = true;
                }));
                LoadDataThread.Start();
            }
            else
                SetSkin();
        }

        #endregion
    }
}
