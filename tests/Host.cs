using System;
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;
using halmavs2015;
using Microsoft.Xna.Framework;
using PhantomEngine2D.InputManagers;
using PhantomEngine2D.ScreenManager;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace FenlaRix.Tests
{
    /// <summary>
    /// Runs the real Game1, headless, on a thread of its own, started as by a player who saved a
    /// difficulty and Russian. Test code runs inside the game's frames, on the game's thread.
    /// </summary>
    static class Host
    {
        public const int SavedDifficulty = 5;
        public static readonly GameTime Frame = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1 / 60.0));
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        static Thread thread;

        [ModuleInitializer]
        internal static void KeepPlayersFilesApart()
        {
            string data = Path.Combine(AppContext.BaseDirectory, "saved");
            if (Directory.Exists(data))
                Directory.Delete(data, true);
            Directory.CreateDirectory(data);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);
        }

        static void Start()
        {
            Save("diff.sav", w => w.Write(SavedDifficulty));
            Save("lang.sav", w => w.Write((short)1));
            thread = new Thread(() =>
            {
                Game1 game = new Game1();
                game.Components.Add(new Driver(game));
                game.Run();
            });
            thread.IsBackground = true;
            thread.Start();
            WaitUntil(() => ScreenManager.ActiveScreen != null);
            Run(() => AtStart = (Active, ContentData.difficulty, Commons.lang, ContentData.DifficultyText,
                ContentData.ms_bg == StoneSkinData.ms_bg));
        }

        /// <summary>What the game started with, before any test ran: screen, difficulty, language, label, Stone skin.</summary>
        public static (string Screen, int Difficulty, short Lang, string Label, bool Stone) AtStart { get; private set; }

        /// <summary>Runs the test code queued for this frame.</summary>
        class Driver : GameComponent
        {
            public Driver(Game game) : base(game) { }

            public override void Update(GameTime gameTime)
            {
                Action action;
                if (work.TryTake(out action))
                    action();
            }
        }

        /// <summary>Runs the action in the game's next frame.</summary>
        public static void Run(Action action)
        {
            if (thread == null)
                Start();
            ExceptionDispatchInfo error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { action(); }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (error != null)
                error.Throw();
        }

        public static void Save(string file, Action<BinaryWriter> write)
        {
            MemoryStream ms = new MemoryStream();
            write(new BinaryWriter(ms));
            FileSystemUtils.Save(ms, file);
        }

        public static BinaryReader Saved(string file)
        {
            return new BinaryReader(FileSystemUtils.load(file));
        }

        /// <summary>A press and a release at one point, each in a frame of the screens.</summary>
        public static void Tap(int x, int y)
        {
            foreach (bool pressed in new[] { true, false })
            {
                InputManager.Update(new Point(x, y), pressed);
                ScreenManager.Update(Frame);
            }
        }

        /// <summary>Lets the game run frame after frame until the condition holds.</summary>
        public static void WaitUntil(Func<bool> condition)
        {
            bool done = false;
            for (int frame = 0; !done; frame++)
            {
                if (frame > 1200)
                    throw new TimeoutException();
                Run(() => done = condition());
            }
        }

        public static string Active
        {
            get { return ScreenManager.ActiveScreen.Name; }
        }
    }
}
