using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using FolderEngine;
using FolderVisualizer;
using FolderVisualizer.Extensions;
using FolderVisualizer.Models;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FolderVisualizer.Tests
{
    public class ScanTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "fv-scan-" + Guid.NewGuid().ToString("N"));

        public ScanTests()
        {
            Directory.CreateDirectory(Path.Combine(_root, "Music", "Live"));
            Directory.CreateDirectory(Path.Combine(_root, "Empty"));
            File.WriteAllBytes(Path.Combine(_root, "Music", "song.mp3"), new byte[300]);
            File.WriteAllBytes(Path.Combine(_root, "Music", "Live", "concert.MKV"), new byte[1000]);
            File.WriteAllBytes(Path.Combine(_root, "notes.txt"), new byte[20]);
            File.WriteAllBytes(Path.Combine(_root, "archive.zip"), new byte[7]);
        }

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        [Fact]
        public void DriveScannerReportsEachEntryWithItsScannedSubtree()
        {
            var drive = new FileSystemItem("T:", _root + Path.DirectorySeparatorChar, 1327, FileSystemItemTypeEnum.Drive) { TotalSize = 5000, FreeSpace = 3673 };
            var scanner = new DriveScanner(drive);
            var added = new List<ItemAddedEventArgs>();
            var finished = new ManualResetEventSlim();
            scanner.OnItemAdded += args => { lock (added) added.Add(args); };
            scanner.OnScanningFinished += s => finished.Set();

            Assert.Equal(Language.Instance.StatusNotScanned, drive.Status);
            scanner.StartScanIn(_root);

            Assert.True(finished.Wait(TimeSpan.FromSeconds(20)));
            Assert.Equal(Language.Instance.ScanCompleted, drive.Status);
            Assert.Equal(new[] { "Empty", "Music", "archive.zip", "notes.txt" }, added.Select(a => a.Entry.Name).OrderBy(n => n, StringComparer.Ordinal));
            Assert.All(added, a => Assert.Same(drive, a.Root));
            Assert.All(added, a => Assert.Same(drive, a.Entry.Parent));

            var music = added.Single(a => a.Entry.Name == "Music").Entry;
            Assert.Equal(FileSystemItemTypeEnum.Folder, music.FileSystemItemType);
            Assert.Equal(Path.Combine(_root, "Music") + Path.DirectorySeparatorChar, music.FullPath);
            Assert.Equal(1300UL, music.Size);
            var concert = music.Traverse().Single(i => i.Name == "concert.MKV");
            Assert.Equal(FileTypes.Video, concert.FileType);
            Assert.Equal("Live", concert.Parent.Name);
            Assert.Same(music, concert.Parent.Parent);
            Assert.Equal(FileTypes.Audio, music.Children.Single(c => c.Name == "song.mp3").FileType);
            Assert.Equal(FileTypes.Nothing, music.FileType);
            Assert.Equal(FileTypes.Compressed, added.Single(a => a.Entry.Name == "archive.zip").Entry.FileType);
            Assert.Equal(FileTypes.Document, added.Single(a => a.Entry.Name == "notes.txt").Entry.FileType);
            Assert.Equal(0UL, added.Single(a => a.Entry.Name == "Empty").Entry.Size);
        }

        [Fact]
        public void ALinkedFolderIsListedButNotEntered()
        {
            var link = Path.Combine(_root, "Music", "Loop");
            Process.Start(new ProcessStartInfo("ln", "-s \"" + _root + "\" \"" + link + "\"") { UseShellExecute = false }).WaitForExit();

            var music = new SearchEngine().FindAllFilesIn(_root).Single(i => i.Name == "Music");

            var loop = music.Children.Single(c => c.Name == "Loop");
            Assert.Equal(FileSystemItemTypeEnum.Folder, loop.FileSystemItemType);
            Assert.Empty(loop.Children);
            Assert.Equal(1300UL, music.Size);
        }

        [Fact]
        public void DriveScannerStartsNothingForABlankPath()
        {
            var drive = new FileSystemItem("T:", _root + Path.DirectorySeparatorChar, 1, FileSystemItemTypeEnum.Drive);
            var scanner = new DriveScanner(drive);
            var finished = new ManualResetEventSlim();
            scanner.OnScanningFinished += s => finished.Set();

            scanner.StartScanIn("  ");

            Assert.False(finished.Wait(TimeSpan.FromMilliseconds(300)));
            Assert.Equal(Language.Instance.StatusNotScanned, drive.Status);
        }
    }
}
