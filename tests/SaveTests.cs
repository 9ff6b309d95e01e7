using Xunit;

namespace Client.Tests
{
    public class SaveTests
    {
        [Fact]
        public void SavesSurviveARestartAndAFirstStartGetsFreshOnes()
        {
            TestHost.Reset();
            var fresh = SaveService.Load();
            Assert.Equal(0, fresh.moneyService.amount);
            Assert.NotNull(fresh.netServiceSaves);

            fresh.moneyService.amount = 42;
            fresh.upgradeSaves.hpLevel = 2;
            fresh.netServiceSaves.isGdrpFirstShow = true;
            fresh.Save();

            var loaded = SaveService.Load();
            Assert.Equal(42, loaded.moneyService.amount);
            Assert.Equal(2, loaded.upgradeSaves.hpLevel);
            Assert.True(loaded.netServiceSaves.isGdrpFirstShow);
        }
    }
}
