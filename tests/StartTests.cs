/*
 * Checks that starting the app, with no further action, reaches the main menu with the stored
 * difficulty and language.
 */
using Xunit;

namespace FenlaRix.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartReachesTheMainMenuWithTheSavedDifficultyAndLanguage()
        {
            Host.Run(() => { });
            Assert.Equal(("MainScreen", Host.SavedDifficulty, (short)1, "Сложность", true), Host.AtStart);
        }
    }
}
