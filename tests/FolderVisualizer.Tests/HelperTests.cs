using System;
using System.ComponentModel;
using System.Linq;
using FolderVisualizer.Extensions;
using Xunit;

namespace FolderVisualizer.Tests
{
    public class HelperTests
    {
        private enum Sample
        {
            [Description("First value")]
            First,
            Second
        }

        [Fact]
        public void EnumExtensionsDescribeEachValueAndRefuseOtherTypes()
        {
            var all = EnumExtensions.GetAllValuesAndDescriptions<Sample>().ToList();

            Assert.Equal(new object[] { Sample.First, Sample.Second }, all.Select(v => v.Value));
            Assert.Equal(new object[] { "First value", "Second" }, all.Select(v => v.Description));
            Assert.Throws<ArgumentException>(() => EnumExtensions.GetAllValuesAndDescriptions<int>());
        }

        [Fact]
        public void SumSkipsMissingSizesAndNeverGivesNull()
        {
            Assert.Equal(7UL, new ulong?[] { 3, null, 4 }.Sum());
            Assert.Equal(0UL, new ulong?[] { null }.Sum());
        }
    }
}
