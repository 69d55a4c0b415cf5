using Xunit;
using ZalvoMex.Models;
using ZalvoMex.Models.Comparers;

namespace Security.Tests
{
    /// <summary>
    /// Models of 009 with rules of their own.
    /// </summary>
    public class ZalvoMexModelTests
    {
        [Fact]
        public void PurpleMenuItemComparerComparesByTheSelectedKey()
        {
            var first = new PurpleMenuItem();
            var second = new PurpleMenuItem();
            var other = new PurpleMenuItem();
            var comparer = new PurpleMenuItemComparer(item => item == other ? "other" : "same");

            Assert.True(comparer.Equals(first, second));
            Assert.Equal(comparer.GetHashCode(first), comparer.GetHashCode(second));
            Assert.False(comparer.Equals(first, other));
            Assert.False(comparer.Equals(first, null));
            Assert.True(comparer.Equals(null, null));
        }
    }
}
