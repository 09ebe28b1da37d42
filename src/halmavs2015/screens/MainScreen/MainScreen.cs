/*
 * Builds and runs the main menu screen. Its buttons open other screens by name, change a
 * difficulty value, open the store listing and switch the language. Every activation rebuilds the
 * GUI from the current ContentData textures, so skin and language changes made elsewhere show up.
 * Difficulty and language are each written to their own save file whenever they change. A language
 * click only sets a flag, and the next Update rebuilds the GUI with the new images.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using PhantomEngine2D.ScreenManager;
using PhantomEngine2D.GUI;
using System.IO;

namespace halmavs2015.screens.MainScreen
{
    class MainScreen : Screen
    {
        /// <summary>
        /// Replaced by a new GuiManager on every createGUI call. It is null until the first
        /// OnActivateScreen, so Update and Draw depend on activation having happened first.
        /// </summary>
        private GuiManager gm;
        /// <summary>
        /// Used as the vertical margin of every button, and also as the horizontal margin of the
        /// two language buttons.
        /// </summary>
        const int MarginVert = 20;
        GraphicsDevice graphicsDevice;

        ContentButton button_pvp,
            button_pve,
            button_settings,
            button_rateme,
            button_en,
            button_rus,
            button_Up,
            button_Down;

        /// <summary>
        /// Kept as a field so the Up and Down handlers can rewrite the number shown between the two
        /// buttons.
        /// </summary>
        TextBlock Text_Block;

        /// <summary>
        /// Set by the language handlers and consumed at the start of the next Update, which
        /// rebuilds the GUI and clears it.
        /// </summary>
        bool recreategui = false;

        /// <summary>
        /// Stores the device because createGUI needs it each time it builds a new GuiManager.
        /// </summary>
        public MainScreen(GraphicsDevice graphicsDevice)
            : base("MainScreen")
        {
            this.graphicsDevice = graphicsDevice;
        }

        void button_exit_Click(object sender, EventArgs e)
        {

        }

        void button_about_Click(object sender, EventArgs e)
        {
            ScreenManager.ActivateScreenByName("FormAbout");
        }

        void button_settings_Click(object sender, EventArgs e)
        {
            ScreenManager.ActivateScreenByName("FormSettings");
        }

        void Button_pve_Click(object sender, EventArgs e)
        {
            ScreenManager.ActivateScreenByName("FormGame");
        }

        void Button_pvp_Click(object sender, EventArgs e)
        {
            ScreenManager.ActivateScreenByName("FormDifficultyPvP");
        }

        /// <summary>
        /// Rebuilding on every activation picks up any texture swap made in ContentData while
        /// another screen was active.
        /// </summary>
        public override bool OnActivateScreen()
        {
            createGUI();
            return base.OnActivateScreen();
        }

        private void createGUI()
        {
            // A fresh manager sized to Commons.ScreenSize; all buttons below are new objects with
            // new handler subscriptions.
            gm = new GuiManager(graphicsDevice, Commons.ScreenSize);

            button_pvp = new ContentButton()
            {
                NormalDrawable = new TextureDrawable(ContentData.ms_button_pvp),
                ClickedDrawable = new TextureDrawable(ContentData.ms_button_pvp_down),
                MarginVert = MarginVert,
            };
            button_pvp.Click += new EventHandler(Button_pvp_Click);

            button_pve = new ContentButton()
            {
                NormalDrawable = new TextureDrawable(ContentData.ms_button_pve),
                ClickedDrawable = new TextureDrawable(ContentData.ms_button_pve_down),
                MarginVert = MarginVert,
            };
            button_pve.Click += new EventHandler(Button_pve_Click);

            button_settings = new ContentButton()
            {
                NormalDrawable = new TextureDrawable(ContentData.ms_button_settings),
                ClickedDrawable = new TextureDrawable(ContentData.ms_button_settings_down),
                MarginVert = MarginVert,
            };
            button_settings.Click += new EventHandler(button_settings_Click);

            // A horizontal row that reads, left to right, Down button, current difficulty, Up
            // button.
            StackPanel DifficultyLevel = new StackPanel() { Orientation = GuiOrientation.Horizontal };

            button_Down = new ContentButton()
            {
                NormalDrawable = new TextureDrawable(ContentData.stng_button_Down),
                ClickedDrawable = new TextureDrawable(ContentData.stng_button_Down_down),
                MarginVert = MarginVert,
                MarginHoriz = 15
            };
            button_Down.Click += new EventHandler(Button_Down_Click);

            Text_Block = new TextBlock()
            {
                Font = ContentData.font1,
                Text = ContentData.difficulty.ToString(),
                TextColor = ContentData.TextColor
            };

            button_Up = new ContentButton()
            {
                NormalDrawable = new TextureDrawable(ContentData.stng_button_Up),
                ClickedDrawable = new TextureDrawable(ContentData.stng_button_Up_down),
                MarginVert = MarginVert,
                MarginHoriz = 15
            };
            button_Up.Click += new EventHandler(Button_Up_Click);

            DifficultyLevel.AddElement(button_Down);
            DifficultyLevel.AddElement(Text_Block);
            DifficultyLevel.AddElement(button_Up);

            button_rateme = new ContentButton()
            {
                NormalDrawable = new TextureDrawable(ContentData.ms_button_rateme),
                ClickedDrawable = new TextureDrawable(ContentData.ms_button_rateme_down),
                MarginVert = MarginVert,
            };
            button_rateme.Click += new EventHandler(Button_rateme_Click);

            // The column is centred vertically and stretched horizontally. Top to bottom it holds
            // a spacer, the pve button, the difficulty label, the difficulty row, a spacer,
            // settings, rateme and the language row.
            StackPanel VerticalPanel = new StackPanel();
            VerticalPanel.VAlignment = GuiAlignment.Center;
            VerticalPanel.HAlignment = GuiAlignment.Stretch;

            // A TextBlock holding a single space acts as a blank line of font1's height between
            // groups.
            VerticalPanel.AddElement(new TextBlock() { Font = ContentData.font1, Text = " ", TextColor = ContentData.TextColor });
            VerticalPanel.AddElement(button_pve);
            VerticalPanel.AddElement(new TextBlock() { Font = ContentData.font1, Text = ContentData.DifficultyText, TextColor = ContentData.TextColor });
            VerticalPanel.AddElement(DifficultyLevel);
            VerticalPanel.AddElement(new TextBlock() { Font = ContentData.font1, Text = " ", TextColor = ContentData.TextColor });
            VerticalPanel.AddElement(button_settings);
            VerticalPanel.AddElement(button_rateme);

            StackPanel LangPanel = new StackPanel() { Orientation = GuiOrientation.Horizontal };

            // The normal and clicked images are the same texture, so the language buttons show no
            // pressed state.
            button_en = new ContentButton()
            {
                NormalDrawable = new TextureDrawable(ContentData.ms_button_eng),
                ClickedDrawable = new TextureDrawable(ContentData.ms_button_eng),
                MarginVert = MarginVert,
                MarginHoriz = MarginVert,
            };
            button_en.Click += new EventHandler(Button_en_Click);

            button_rus = new ContentButton()
            {
                NormalDrawable = new TextureDrawable(ContentData.ms_button_rus),
                ClickedDrawable = new TextureDrawable(ContentData.ms_button_rus),
                MarginVert = MarginVert,
                MarginHoriz = MarginVert,
            };
            button_rus.Click += new EventHandler(Button_rus_Click);

            LangPanel.AddElement(button_en);
            LangPanel.AddElement(button_rus);

            VerticalPanel.AddElement(LangPanel);

            gm.RootElement = VerticalPanel;
        }

        /// <summary>
        /// Raises the difficulty by one, then clamps it to the maximum. For example, with
        /// difficulty equal to maxdifficulty the increment goes one above and is set back to
        /// maxdifficulty. The label is refreshed and the value saved even when it did not change.
        /// </summary>
        void Button_Up_Click(object sender, EventArgs e)
        {
            ContentData.difficulty++;
            if (ContentData.difficulty > ContentData.maxdifficulty) ContentData.difficulty = ContentData.maxdifficulty;
            Text_Block.Text = ContentData.difficulty.ToString();
            SaveDifficulty();
        }

        /// <summary>
        /// The lower bound is 1. From 1 the decrement gives 0, which is reset to 1, so the value
        /// stays in the range 1 to maxdifficulty.
        /// </summary>
        void Button_Down_Click(object sender, EventArgs e)
        {
            ContentData.difficulty--;
            if (ContentData.difficulty < 1) ContentData.difficulty = 1;
            Text_Block.Text = ContentData.difficulty.ToString();
            SaveDifficulty();
        }

        /// <summary>
        /// Deletes any existing "diff.sav", then writes the difficulty with BinaryWriter into a
        /// memory stream and passes it to FileSystemUtils.Save. The bytes follow BinaryWriter's
        /// encoding for the field's type, so a reader must read back the same type.
        /// </summary>
        void SaveDifficulty()
        {
            string filename = "diff.sav";
            if (FileSystemUtils.IsFileExist(filename)) FileSystemUtils.DeleteFile(filename);
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(ContentData.difficulty);
            w.Flush();
            FileSystemUtils.Save(ms, filename);
        }

        /// <summary>
        /// Language 1 is the value that makes the wood skin's SetSkin swap in its _rus images. The
        /// GUI itself is rebuilt in the next Update, not inside this handler.
        /// </summary>
        void Button_rus_Click(object sender, EventArgs e)
        {
            Commons.lang = 1;
            savelang();
            ContentData.SetSkin();
            recreategui = true;
        }

        void Button_en_Click(object sender, EventArgs e)
        {
            Commons.lang = 0;
            savelang();
            ContentData.SetSkin();
            recreategui = true;
        }

        /// <summary>
        /// Same pattern as SaveDifficulty: remove "lang.sav" if present, then save Commons.lang
        /// written by BinaryWriter.
        /// </summary>
        void savelang()
        {
            string filename = "lang.sav";
            if (FileSystemUtils.IsFileExist(filename)) FileSystemUtils.DeleteFile(filename);
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(Commons.lang);
            w.Flush();
            FileSystemUtils.Save(ms, filename);
        }

        /// <summary>
        /// Opens this app's store page through an Android view intent. Any exception, for example
        /// no app being able to handle the market URI, is swallowed, so the click then does
        /// nothing.
        /// </summary>
        void Button_rateme_Click(object sender, EventArgs e)
        {
            try
            {
                Intent intent = new Intent(Intent.ActionView);
                // The URI is built from the running package's name, so it always points to this
                // app's listing.
                intent.SetData(Android.Net.Uri.Parse("market://details?id=" + Android.App.Application.Context.PackageName));
                // Android requires NewTask when an activity is started from the application
                // context rather than from an Activity.
                intent.SetFlags(ActivityFlags.NewTask);
                Android.App.Application.Context.StartActivity(intent);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// A pending GUI rebuild happens before gm.Update, so input for this frame goes to the new
        /// buttons built from the newly chosen textures.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (recreategui)
            {
                createGUI();
                recreategui = false;
            }
            gm.Update(gameTime);
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            // Рисуем изображение
            Commons.SpriteBatch.Begin();
            // The menu background is stretched to the Commons.ScreenSize rectangle in its own
            // Begin/End pass, before gm.Draw, so the GUI is drawn over it.
            Commons.SpriteBatch.Draw(ContentData.ms_bg, Commons.ScreenSize, Color.White);
            Commons.SpriteBatch.End();

            gm.Draw(gameTime);
            base.Draw(gameTime);
        }
    }
}
