/*
 * Loads the stone-skin set of textures and publishes them into the shared ContentData fields that
 * the rest of the game draws from. LoadAndSet is the entry point. On the first call it starts a
 * background thread that runs Load, which pulls each texture through Commons.Content, calls
 * SetSkin and then marks the class as loaded; on later calls it only reruns SetSkin. SetSkin
 * copies the held textures and the text color into ContentData, and when Commons.lang is 1 it
 * calls SetLang, which overwrites some of the button textures with their Rus variants.
 * Commons.IsDataLoaded is cleared before the thread starts and set after Load returns, so other
 * code can tell when ContentData has been filled.
 */
using Microsoft.Xna.Framework.Graphics;
using System.Threading;

namespace halmavs2015
{
    /// <summary>
    /// All state is static, so one set of stone textures is shared by the whole process and is kept
    /// between calls to LoadAndSet.
    /// </summary>
    public static class StoneSkinData
    {
        /// <summary>
        /// Board and piece textures come from the brd\\stoneskin folder, while the screen textures
        /// come from stoneskin\\form; SetSkin copies these into the ContentData fields of the same
        /// names.
        /// </summary>
        public static Texture2D boardframe;
        public static Texture2D checker_white;
        public static Texture2D checker_black;
        public static Texture2D king_white;
        public static Texture2D king_black;

        //----------main------------
        public static Texture2D ms_bg;
        public static Texture2D ms_button_pvp;
        public static Texture2D ms_button_pvp_down;
        public static Texture2D ms_button_pve;
        /// <summary>
        /// Fields without the public modifier are private. The Rus variants are reached only
        /// through SetLang, and ms_button_eng, ms_button_rus and the rateme textures only through
        /// SetSkin.
        /// </summary>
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

        //----------pvp------------
        public static Texture2D pvp_bg;
        public static Texture2D pvp_button_easy;
        public static Texture2D pvp_button_easy_down;
        public static Texture2D pvp_button_norm;
        public static Texture2D pvp_button_norm_down;
        public static Texture2D pvp_button_hard;
        public static Texture2D pvp_button_hard_down;
        public static Texture2D pvp_button_harder;
        public static Texture2D pvp_button_harder_down;
        public static Texture2D pvp_button_hardest;
        public static Texture2D pvp_button_hardest_down;
        public static Texture2D pvp_button_cont;
        public static Texture2D pvp_button_cont_down;
        public static Texture2D pvp_button_return;
        static Texture2D pvp_button_return_rus;
        public static Texture2D pvp_button_return_down;

        //----------settings----------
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
      
        //----------game--------------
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

        //---------win----------------
        public static Texture2D winform_bg;

        /// <summary>
        /// Set to true only at the end of Load, after SetSkin has run, so once it is true
        /// ContentData already holds this skin's textures.
        /// </summary>
        static bool isloaded = false;
        /// <summary>
        /// The only reference this class keeps to the worker started by LoadAndSet; it is assigned
        /// and started but never joined.
        /// </summary>
        static Thread LoadDataThread;        

        /// <summary>
        /// Runs on the background thread from LoadAndSet. Each Content.Load call reads one asset by
        /// its path relative to the content root. If an asset cannot be loaded, the exception
        /// leaves the lambda before isloaded or Commons.IsDataLoaded is set.
        /// </summary>
        static void Load()
        {
            // On a second call Load returns without doing any work, so the textures are read only
            // once per process.
            if (!isloaded)
            {
                //======loading textures=========
                boardframe = Commons.Content.Load<Texture2D>("brd\\stoneskin\\brd");
                checker_white = Commons.Content.Load<Texture2D>("brd\\stoneskin\\cw");
                checker_black = Commons.Content.Load<Texture2D>("brd\\stoneskin\\cb");
                king_white = Commons.Content.Load<Texture2D>("brd\\stoneskin\\kw");
                king_black = Commons.Content.Load<Texture2D>("brd\\stoneskin\\kb");

                //---------main----------
                ms_bg = Commons.Content.Load<Texture2D>("stoneskin\\form\\main\\Form");
                // Buttons come in groups of up to three textures that share a base asset name,
                // with Rus and Down suffixes. SetSkin publishes the plain and Down textures, and
                // SetLang may then replace the plain one with its Rus one.
                ms_button_pve = Commons.Content.Load<Texture2D>("stoneskin\\form\\main\\buttonPlayerVsComputer");
                ms_button_pve_rus = Commons.Content.Load<Texture2D>("stoneskin\\form\\main\\buttonPlayerVsComputerRus");
                ms_button_pve_down = Commons.Content.Load<Texture2D>("stoneskin\\form\\main\\buttonPlayerVsComputerDown");
                ms_button_settings = Commons.Content.Load<Texture2D>("stoneskin\\form\\main\\buttonSettings");
                ms_button_settings_rus = Commons.Content.Load<Texture2D>("stoneskin\\form\\main\\buttonSettingsRus");
                ms_button_settings_down = Commons.Content.Load<Texture2D>("stoneskin\\form\\main\\buttonSettingsDown");
                ms_button_rateme = Commons.Content.Load<Texture2D>("stoneskin\\form\\main\\buttonRateMe");
                ms_button_rateme_rus = Commons.Content.Load<Texture2D>("stoneskin\\form\\main\\buttonRateMeRus");
				ms_button_rateme_down = Commons.Content.Load<Texture2D>("stoneskin\\form\\main\\buttonRateMeDown");
                ms_button_eng = Commons.Content.Load<Texture2D>("stoneskin\\form\\main\\buttonEn");
                ms_button_rus = Commons.Content.Load<Texture2D>("stoneskin\\form\\main\\buttonRus");
               
                //----------pvp-------------
                pvp_button_return = Commons.Content.Load<Texture2D>("stoneskin\\form\\buttonReturn");
                pvp_button_return_rus = Commons.Content.Load<Texture2D>("stoneskin\\form\\buttonReturnRus");
                pvp_button_return_down = Commons.Content.Load<Texture2D>("stoneskin\\form\\buttonReturnDown");
                
                //----------stng-------------
                stng_bg = Commons.Content.Load<Texture2D>("stoneskin\\form\\Settings\\FormSettings");
                // The BlackWhite fields are filled from the assets named DefStyle.
                stng_button_BlackWhite = Commons.Content.Load<Texture2D>("stoneskin\\form\\Settings\\buttonDefStyle");
                stng_button_BlackWhite_rus = Commons.Content.Load<Texture2D>("stoneskin\\form\\Settings\\buttonDefStyleRus");
                stng_button_BlackWhite_down = Commons.Content.Load<Texture2D>("stoneskin\\form\\Settings\\buttonDefStyleDown");
                stng_button_Stone = Commons.Content.Load<Texture2D>("stoneskin\\form\\Settings\\buttonStoneStyle");
                stng_button_Stone_rus = Commons.Content.Load<Texture2D>("stoneskin\\form\\Settings\\buttonStoneStyleRus");
                stng_button_Stone_down = Commons.Content.Load<Texture2D>("stoneskin\\form\\Settings\\buttonStoneStyleDown");
                stng_button_Wood = Commons.Content.Load<Texture2D>("stoneskin\\form\\Settings\\buttonWoodStyle");
                stng_button_Wood_Rus = Commons.Content.Load<Texture2D>("stoneskin\\form\\Settings\\buttonWoodStyleRus");
                stng_button_Wood_down = Commons.Content.Load<Texture2D>("stoneskin\\form\\Settings\\buttonWoodStyleDown");
                stng_button_Up = Commons.Content.Load<Texture2D>("stoneskin\\form\\Settings\\buttonUp");
                stng_button_Up_down = Commons.Content.Load<Texture2D>("stoneskin\\form\\Settings\\buttonUpDown");
                stng_button_Down = Commons.Content.Load<Texture2D>("stoneskin\\form\\Settings\\buttonDown");
                stng_button_Down_down = Commons.Content.Load<Texture2D>("stoneskin\\form\\Settings\\buttonDownDown");
                
                //----------game-------------
                game_bg = Commons.Content.Load<Texture2D>("stoneskin\\form\\Game\\FormGame");
                game_button_menu = Commons.Content.Load<Texture2D>("stoneskin\\form\\Game\\buttonGameMenu");
                game_button_menu_rus = Commons.Content.Load<Texture2D>("stoneskin\\form\\Game\\buttonGameMenuRus");
                game_button_menu_down = Commons.Content.Load<Texture2D>("stoneskin\\form\\Game\\buttonGameMenuDown");
                game_button_setting = Commons.Content.Load<Texture2D>("stoneskin\\form\\Game\\buttonGameSettings");
                game_button_setting_rus = Commons.Content.Load<Texture2D>("stoneskin\\form\\Game\\buttonGameSettingsRus");
                game_button_setting_down = Commons.Content.Load<Texture2D>("stoneskin\\form\\Game\\buttonGameSettingsDown");
                game_button_undo = Commons.Content.Load<Texture2D>("stoneskin\\form\\Game\\buttonGameUndo");
                game_button_undo_rus = Commons.Content.Load<Texture2D>("stoneskin\\form\\Game\\buttonGameUndoRus");
                game_button_undo_down = Commons.Content.Load<Texture2D>("stoneskin\\form\\Game\\buttonGameUndoDown");
                game_button_redo = Commons.Content.Load<Texture2D>("stoneskin\\form\\Game\\buttonGameRedo");
                game_button_redo_rus = Commons.Content.Load<Texture2D>("stoneskin\\form\\Game\\buttonGameRedoRus");
                game_button_redo_down = Commons.Content.Load<Texture2D>("stoneskin\\form\\Game\\buttonGameRedoDown");               
                
                //-------------win-----------
                winform_bg = Commons.Content.Load<Texture2D>("stoneskin\\form\\Win\\FormWin");
                // SetSkin runs before isloaded becomes true. By the time LoadAndSet can take its
                // else branch, ContentData has therefore already received these textures.
                SetSkin();
                //--------finish----------
                isloaded = true;
            }
        }
        /// <summary>
        /// Copies the held textures into ContentData field by field, overwriting whatever was
        /// placed there before. Because it always writes the plain button textures first, calling
        /// it again after Commons.lang has changed away from 1 restores the non-Rus buttons.
        /// </summary>
        static void SetSkin()
        {
            // Applying this skin also sets the shared text color to white.
            ContentData.TextColor = Microsoft.Xna.Framework.Color.White;
            //--------main----------------
            ContentData.ms_bg = StoneSkinData.ms_bg;
            ContentData.ms_button_pvp = StoneSkinData.ms_button_pvp;
            ContentData.ms_button_pvp_down = StoneSkinData.ms_button_pvp_down;
            ContentData.ms_button_pve = StoneSkinData.ms_button_pve;
            ContentData.ms_button_pve_down = StoneSkinData.ms_button_pve_down;
            ContentData.ms_button_about = StoneSkinData.ms_button_about;
            ContentData.ms_button_about_down = StoneSkinData.ms_button_about_down;
            ContentData.ms_button_settings = StoneSkinData.ms_button_settings;
            ContentData.ms_button_settings_down = StoneSkinData.ms_button_settings_down;
            ContentData.ms_button_rateme = StoneSkinData.ms_button_rateme;
			ContentData.ms_button_rateme_down = StoneSkinData.ms_button_rateme_down;
            ContentData.ms_button_eng = StoneSkinData.ms_button_eng;
            ContentData.ms_button_rus = StoneSkinData.ms_button_rus;
            // The return button is published together with the main-screen fields.
            ContentData.pvp_button_return = StoneSkinData.pvp_button_return;
            ContentData.pvp_button_return_down = StoneSkinData.pvp_button_return_down;
            //--------stng----------------
            ContentData.stng_bg = StoneSkinData.stng_bg;
            ContentData.stng_button_BlackWhite = StoneSkinData.stng_button_BlackWhite;
            ContentData.stng_button_BlackWhite_down = StoneSkinData.stng_button_BlackWhite_down;
            ContentData.stng_button_Stone = StoneSkinData.stng_button_Stone;
            ContentData.stng_button_Stone_down = StoneSkinData.stng_button_Stone_down;
            ContentData.stng_button_Wood = StoneSkinData.stng_button_Wood;
            ContentData.stng_button_Wood_down = StoneSkinData.stng_button_Wood_down;
            ContentData.stng_button_Silver = StoneSkinData.stng_button_Silver;
            ContentData.stng_button_Silver_down = StoneSkinData.stng_button_Silver_down;
            ContentData.stng_button_Down = StoneSkinData.stng_button_Down;
            ContentData.stng_button_Down_down = StoneSkinData.stng_button_Down_down;
            ContentData.stng_button_Up = StoneSkinData.stng_button_Up;
            ContentData.stng_button_Up_down = StoneSkinData.stng_button_Up_down;
            //--------game----------------
            ContentData.game_bg = StoneSkinData.game_bg;
            ContentData.game_button_menu = StoneSkinData.game_button_menu;
            ContentData.game_button_menu_down = StoneSkinData.game_button_menu_down;
            ContentData.game_button_setting = StoneSkinData.game_button_setting;
            ContentData.game_button_setting_down = StoneSkinData.game_button_setting_down;
            ContentData.game_button_undo = StoneSkinData.game_button_undo;
            ContentData.game_button_undo_down = StoneSkinData.game_button_undo_down;
            ContentData.game_button_redo = StoneSkinData.game_button_redo;
            ContentData.game_button_redo_down = StoneSkinData.game_button_redo_down;
            //--------win----------------
            ContentData.winform_bg = StoneSkinData.winform_bg;
            //--------brd-----------------
            ContentData.boardframe = StoneSkinData.boardframe;
            // Board and piece textures are never changed by SetLang, so these copies hold for
            // every value of Commons.lang.
            ContentData.checker_white = StoneSkinData.checker_white;
            ContentData.checker_black = StoneSkinData.checker_black;
            ContentData.king_white = StoneSkinData.king_white;
            ContentData.king_black = StoneSkinData.king_black;
            //--------setting lang--------
            if (Commons.lang == 1)
            {
                // SetLang must run after the copies above. It replaces only the plain button
                // textures that have a Rus version, and it leaves the backgrounds, Down textures
                // and board textures as set here.
                SetLang();
            }
        }
        /// <summary>
        /// Overwrites 11 ContentData button fields with their Rus variants: three on the main
        /// screen, the return button, four game buttons and three settings buttons. Called on its
        /// own without SetSkin first, it would leave every other field holding whatever an earlier
        /// skin put there.
        /// </summary>
        static void SetLang()
        {
            //--------main----------------
            ContentData.ms_button_pve = StoneSkinData.ms_button_pve_rus;
            ContentData.ms_button_settings = StoneSkinData.ms_button_settings_rus;
            ContentData.ms_button_rateme = StoneSkinData.ms_button_rateme_rus;
            //--------gpve----------------
            ContentData.pvp_button_return = StoneSkinData.pvp_button_return_rus;
            //--------game----------------
            ContentData.game_button_menu = StoneSkinData.game_button_menu_rus;
            ContentData.game_button_setting = StoneSkinData.game_button_setting_rus;
            ContentData.game_button_undo = StoneSkinData.game_button_undo_rus;
            ContentData.game_button_redo = StoneSkinData.game_button_redo_rus;
            //--------stng----------------
            ContentData.stng_button_BlackWhite = StoneSkinData.stng_button_BlackWhite_rus;
            ContentData.stng_button_Stone = StoneSkinData.stng_button_Stone_rus;
            ContentData.stng_button_Wood = StoneSkinData.stng_button_Wood_Rus;
        }
        /// <summary>
        /// Public entry point for choosing this skin. On a first call Load runs on another thread,
        /// so ContentData is not yet filled when this method returns; Commons.IsDataLoaded becoming
        /// true marks the end of that load.
        /// </summary>
        public static void LoadAndSet()
        {
            if (!isloaded)
            {
                // Cleared before the thread starts, so a reader cannot see a true left from an
                // earlier load while this one is still running.
                Commons.IsDataLoaded = false;
                LoadDataThread = new Thread(() =>
                    {
                        Load();
                        // Reached only after Load, including its SetSkin call, has returned
                        // normally. If Load throws, the flag stays false.
                        Commons.IsDataLoaded = true;
                    });
                // Start returns at once, and the textures are loaded while the caller carries on.
                LoadDataThread.Start();
            }
            else
            {
                // The textures are already held, so only the copying into ContentData and the
                // language choice are redone, synchronously on the calling thread.
                SetSkin();
            }
        }
    }
}
