using Xunit;

namespace Security.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void Builds() => Assert.True(true);
    }
}
