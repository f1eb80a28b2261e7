using FolderEngine.Helper;
using Xunit;

namespace FolderVisualizer.Tests
{
    public class FileSizeHelperTests
    {
        [Theory]
        [InlineData(1023L, "1023 B")]
        [InlineData(1536L, "1.5 KB")]
        [InlineData(3L * 1024 * 1024 * 1024 + 10 * 1024 * 1024, "3.01 GB")]
        [InlineData(2048L * 1024 * 1024 * 1024 * 1024, "2048 TB")]
        public void SizesAreShownInTheLargestFittingUnit(long size, string text)
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            try
            {
                Assert.Equal(text, FileSizeHelper.GetSizeAsString(size));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
