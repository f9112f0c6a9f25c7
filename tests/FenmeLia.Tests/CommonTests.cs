using FenmeLia.Common;
using Xunit;

namespace FenmeLia.Tests
{
    public class CommonTests
    {
        [Fact]
        public void UnitCodes()
        {
            Assert.Equal("kPaA", Def.GetUnitName('3'));
        }
    }
}
