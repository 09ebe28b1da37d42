/*
 * Drives the main menu and the settings screen of the running game by taps at fixed points, and
 * checks the saved files and ContentData after each. Every test first activates MainScreen itself,
 * since all tests share one game and whatever screen the last one left. Steps that wait for a skin
 * to load end one Host.Run and go on in another after Host.WaitUntil.
 */
using System;
using System.IO;
using halmavs2015;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PhantomEngine2D.InputManagers;
using PhantomEngine2D.ScreenManager;
using Xunit;

namespace FenlaRix.Tests
{
    /// <summary>The main menu and the settings, tapped where their layout puts each button.</summary>
    public class MenuTests
    {
        /// <summary>
        /// Main menu points, except Wood and Return, which lie on the settings screen; Wood and
        /// Settings almost coincide but are never tapped on the same screen.
        /// </summary>
        static readonly Point PlayerVsComputer = new Point(240, 176), Down = new Point(184, 311), Up = new Point(295, 311),
            Settings = new Point(240, 446), RateMe = new Point(240, 550), En = new Point(188, 654), Rus = new Point(292, 654),
            Wood = new Point(240, 452), Return = new Point(240, 556);

        static void Tap(Point p)
        {
            Host.Tap(p.X, p.Y);
        }

        static void OnMainMenu()
        {
            ScreenManager.ActivateScreenByName("MainScreen");
        }

        [Fact]
        public void PlayerVsComputerOpensTheGame()
        {
            Host.Run(() =>
            {
                OnMainMenu();
                Tap(PlayerVsComputer);
                Assert.Equal("FormGame", Host.Active);
            });
        }

        [Fact]
        public void DifficultyStaysWithinItsRangeAndIsSaved()
        {
            Host.Run(() =>
            {
                OnMainMenu();
                // Eight taps run past the top of the range, where the difficulty has to stop at
                // maxdifficulty.
                for (int i = 0; i < 8; i++)
                    Tap(Up);
                Assert.Equal(ContentData.maxdifficulty, ContentData.difficulty);
                Tap(Down);
                // Each change is written to diff.sav at once, here maxdifficulty - 1.
                Assert.Equal(ContentData.maxdifficulty - 1, Host.Saved("diff.sav").ReadInt32());
                for (int i = 0; i < 8; i++)
                    Tap(Down);
                Assert.Equal(1, ContentData.difficulty);
                Assert.Equal(1, Host.Saved("diff.sav").ReadInt32());
            });
        }

        [Fact]
        public void AButtonClicksOnlyWhenPressAndReleaseLandOnIt()
        {
            Host.Run(() =>
            {
                OnMainMenu();
                int difficulty = ContentData.difficulty;
                // The first pair presses on Up and releases on Settings, the second the other way
                // round; neither may raise a click, so the difficulty and the screen stay put.
                foreach (Point[] pressRelease in new[] { new[] { Up, Settings }, new[] { Settings, Up } })
                    foreach (Point p in pressRelease)
                    {
                        // pressed is true only for the first point of a pair, which makes it the
                        // press and the second point the release.
                        InputManager.Update(p, p == pressRelease[0]);
                        ScreenManager.Update(Host.Frame);
                    }
                Assert.Equal(difficulty, ContentData.difficulty);
                Assert.Equal("MainScreen", Host.Active);
            });
        }

        [Fact]
        public void LanguageButtonsSwitchTheArtAndTheLabelAndAreSaved()
        {
            Host.Run(() =>
            {
                OnMainMenu();
                Tap(En);
                Texture2D english = ContentData.ms_button_pve;
                Assert.Equal(0, Host.Saved("lang.sav").ReadInt16());
                Assert.Equal("Difficulty", ContentData.DifficultyText);
                Tap(Rus);
                Assert.Equal(1, Host.Saved("lang.sav").ReadInt16());
                Assert.Equal("Сложность", ContentData.DifficultyText);
                Assert.NotSame(english, ContentData.ms_button_pve);
                Tap(En);
                // Switching back gives the very same texture object, not a new one.
                Assert.Same(english, ContentData.ms_button_pve);
            });
        }

        [Fact]
        public void RateMeAsksAndroidForTheMarketPage()
        {
            Host.Run(() =>
            {
                OnMainMenu();
                TextWriter console = Console.Out;
                StringWriter printed = new StringWriter();
                Console.SetOut(printed);
                try
                {
                    Tap(RateMe);
                }
                finally
                {
                    // Restored in finally, so a failing tap does not leave later output captured.
                    Console.SetOut(console);
                }
                Assert.Contains("android.intent.action.VIEW market://details?id=fenlarix", printed.ToString());
            });
        }

        [Fact]
        public void SettingsLoadASkinSaveItAndReturnToTheMenu()
        {
            Host.Run(() =>
            {
                OnMainMenu();
                Tap(Settings);
                Assert.Equal("FormSettings", Host.Active);
                Tap(Wood);
            });
            Host.WaitUntil(() => Commons.IsDataLoaded);
            Host.Run(() =>
            {
                // After the load, the Wood skin's background is current and skin.sav records 2 for
                // it.
                Assert.Same(WoodSkinData.ms_bg, ContentData.ms_bg);
                Assert.Equal(2, Host.Saved("skin.sav").ReadInt32());
                Tap(Return);
                Assert.Equal("MainScreen", Host.Active);
                // Returning to the menu leaves diff.sav holding the current difficulty.
                Assert.Equal(ContentData.difficulty, Host.Saved("diff.sav").ReadInt32());
            });
        }
    }
}
