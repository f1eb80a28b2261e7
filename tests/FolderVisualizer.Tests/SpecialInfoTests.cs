using System.IO;
using FolderEngine;
using FolderVisualizer.Factories;
using Xunit;

namespace FolderVisualizer.Tests
{
    public class SpecialInfoTests
    {
        [Theory]
        [InlineData("movie.mkv", @"C:\movie.mkv", 314572800UL, FileSystemItemTypeEnum.File)]
        [InlineData("song.MP3", @"C:\song.MP3", 10UL, FileSystemItemTypeEnum.File)]
        [InlineData("hiberfil.sys", @"C:\hiberfil.sys", 10UL, FileSystemItemTypeEnum.File)]
        [InlineData("PAGEFILE.SYS", @"C:\PAGEFILE.SYS", 10UL, FileSystemItemTypeEnum.File)]
        [InlineData("old.AbBackup", @"D:\old.AbBackup", 10UL, FileSystemItemTypeEnum.File)]
        public void EachRuleFindsItsSpecialFile(string name, string fullPath, ulong size, FileSystemItemTypeEnum type)
        {
            Assert.True(SpecialInfoFactory.CheckForSpecialInfos(new FileSystemItem(name, fullPath, size, type)));
        }

        [Fact]
        public void TheTempFolderIsSpecial()
        {
            Assert.True(SpecialInfoFactory.CheckForSpecialInfos(new FileSystemItem("Temp", Path.GetTempPath(), 0, FileSystemItemTypeEnum.Folder)));
        }

        [Fact]
        public void OrdinaryEntriesSmallVideosParentRowAndNullAreNotSpecial()
        {
            Assert.False(SpecialInfoFactory.CheckForSpecialInfos(new FileSystemItem("notes.txt", @"C:\notes.txt", 10, FileSystemItemTypeEnum.File)));
            Assert.False(SpecialInfoFactory.CheckForSpecialInfos(new FileSystemItem("clip.mp4", @"C:\clip.mp4", 314572799, FileSystemItemTypeEnum.File)));
            Assert.False(SpecialInfoFactory.CheckForSpecialInfos(new FileSystemItem("Music.mp3", @"C:\Music.mp3\", 10, FileSystemItemTypeEnum.Folder)));
            Assert.False(SpecialInfoFactory.CheckForSpecialInfos(new FileSystemItem("..", Path.GetTempPath(), 0, FileSystemItemTypeEnum.PARENT_DIR)));
            Assert.False(SpecialInfoFactory.CheckForSpecialInfos(null));
        }
    }
}
