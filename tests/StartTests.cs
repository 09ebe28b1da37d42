using halmavs2015;
using Xunit;

namespace FenlaRix.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartReachesTheMainMenuWithTheSavedDifficultyAndLanguage()
        {
            Host.Run(() =>
            {
                Assert.Equal("MainScreen", Host.Active);
                Assert.Equal(Host.SavedDifficulty, ContentData.difficulty);
                Assert.Equal(1, Commons.lang);
                Assert.Equal("Сложность", ContentData.DifficultyText);
                Assert.NotNull(ContentData.ms_bg);
            });
        }
    }
}
