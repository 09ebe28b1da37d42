/*
 * Runs a portrait 480 by 800 MonoGame game. Initialize puts the game and its content manager into
 * the shared Commons, and LoadContent then adds the graphics device and one shared SpriteBatch.
 * Each frame, Update first passes the mouse position and left-button state to InputManager, so
 * whatever runs next sees this frame's input. In both Update and Draw, Commons.IsDataLoaded picks
 * the path: until it is set, the loading object runs in place of the screens; after that,
 * ScreenManager updates and draws them.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using PhantomEngine2D.InputManagers;
using PhantomEngine2D.ScreenManager;

namespace halmavs2015
{
    /// <summary>
    /// The game: fills Commons, reads the saved language and difficulty, loads the shared content and
    /// the saved skin, and builds the screens. While a skin loads it shows the loading animation,
    /// then it runs the screens, starting on the main menu.
    /// </summary>
    public class Game1 : Game
    {
        LoadObject loading;

        public Game1()
        {
            Commons.GraphicsDeviceManager = new GraphicsDeviceManager(this);
            // This window size and the rectangle set in Initialize are separate literals, so the
            // two must be changed together.
            Commons.GraphicsDeviceManager.PreferredBackBufferWidth = 480;
            Commons.GraphicsDeviceManager.PreferredBackBufferHeight = 800;
            Content.RootDirectory = "Content";
            IsMouseVisible = true;
        }

        protected override void Initialize()
        {
            Commons.Game = this;
            Commons.Content = Content;
            Commons.ScreenSize = new Rectangle(0, 0, 480, 800);
            Commons.LoadLang();
            LoadDifficulty();
            base.Initialize();
        }

        /// <summary>
        /// Without the save file, ContentData.difficulty keeps the value it already had. With the
        /// file, BinaryReader reads its first four bytes as a little-endian Int32.
        /// </summary>
        static void LoadDifficulty()
        {
            string fn = "diff.sav";
            if (FileSystemUtils.IsFileExist(fn))
            {
                using (MemoryStream ms = FileSystemUtils.load(fn))
                {
                    ContentData.difficulty = new BinaryReader(ms).ReadInt32();
                }
            }
        }

        protected override void LoadContent()
        {
            Commons.GraphicsDevice = GraphicsDevice;
            Commons.SpriteBatch = new SpriteBatch(GraphicsDevice);

            ContentData.font1 = Content.Load<SpriteFont>("font1");
            ContentData.dot = Content.Load<Texture2D>("dot");
            ContentData.smoke = Content.Load<Texture2D>("smoke");
            ContentData.redhightlight = Content.Load<Texture2D>("redhightlight");
            ContentData.whitewon = Content.Load<Texture2D>("whitewon");
            ContentData.blackwon = Content.Load<Texture2D>("blackwon");
            ContentData.blackwon2 = Content.Load<Texture2D>("blackwon2");
            ContentData.LoadingData_Tex = new Texture2D[]
            {
                Content.Load<Texture2D>("loading\\0"),
                Content.Load<Texture2D>("loading\\1")
            };
            // Centres the 64 by 64 loading frame: 480 / 2 - 32 = 208 across and 800 / 2 - 32 = 368
            // down. This object must exist before the first Update, which uses it while
            // Commons.IsDataLoaded is false.
            loading = new LoadObject(Commons.ScreenSize.Width / 2 - 32, Commons.ScreenSize.Height / 2 - 32, ContentData.LoadingData_Tex, 64, 64);

            ContentData.SetSkin();

            // The screens are only registered here, and none is activated yet; Update activates
            // the main menu once the data is loaded.
            ScreenManager.AddScreen(new screens.MainScreen.MainScreen(GraphicsDevice));
            ScreenManager.AddScreen(new screens.FormGame.FormGame(GraphicsDevice));
            ScreenManager.AddScreen(new screens.FormSettings.FormSettings(GraphicsDevice));
            ScreenManager.AddScreen(new screens.FormWin.FormWin(GraphicsDevice));
        }

        protected override void Update(GameTime gameTime)
        {
            MouseState mouse = Mouse.GetState();
            InputManager.Update(mouse.Position, mouse.LeftButton == ButtonState.Pressed);
            if (!Commons.IsDataLoaded)
                loading.Update(gameTime);
            else
            {
                // Activates the main menu on the first frame after loading, and again on any later
                // frame with no active screen.
                if (ScreenManager.ActiveScreen == null)
                    ScreenManager.ActivateScreenByName("MainScreen");
                ScreenManager.Update(gameTime);
            }
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            if (!Commons.IsDataLoaded)
            {
                // loading.Draw draws into the shared batch, so the call has to sit between Begin
                // and End.
                Commons.SpriteBatch.Begin();
                loading.Draw(Commons.SpriteBatch);
                Commons.SpriteBatch.End();
            }
            else
                ScreenManager.Draw(gameTime);
            base.Draw(gameTime);
        }
    }
}
