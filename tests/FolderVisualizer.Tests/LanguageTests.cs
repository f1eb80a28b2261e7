using System;
using System.Collections.Generic;
using System.IO;
using AbFlexTrans;
using AbSettings;
using Xunit;

namespace FolderVisualizer.Tests
{
    public class LanguageTests
    {
        [Fact]
        public void SwitchingToGermanTurnsTheTextsGermanAndTellsTheBindings()
        {
            var language = Language.Instance;
            var changed = new List<string>();
            language.PropertyChanged += (sender, args) => changed.Add(args.PropertyName);
            try
            {
                G.Language = new LanguageInfo("de");

                Assert.Equal("Scanvorgang beendet", language.ScanCompleted);
                Assert.True(Language.IsGermanStatic());
                Assert.Contains("ScanCompleted", changed);
            }
            finally
            {
                G.Language = new LanguageInfo("en");
            }
            Assert.Equal("Scan completed", language.ScanCompleted);
        }

        [Fact]
        public void WriteLanguageFilesMergesTheDefaultAndGermanTexts()
        {
            var root = Path.Combine(Path.GetTempPath(), "fv-lang-" + Guid.NewGuid().ToString("N"));
            var work = Path.Combine(root, "a", "b");
            Directory.CreateDirectory(Path.Combine(work, "lang"));
            File.WriteAllLines(Path.Combine(work, "lang", "default.lang"), new[] { "Others=Old text", "OwnKey=kept" });
            File.WriteAllLines(Path.Combine(work, "lang", "de.lang"), new[] { "OwnKey=behalten" });
            var currentDirectory = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(work);
            try
            {
                Language.Instance.WriteLanguageFiles(true);
            }
            finally
            {
                Directory.SetCurrentDirectory(currentDirectory);
            }

            var english = AbFlexTrans.AbFlexTrans.LoadFromFile(Path.Combine(root, "default.lang"));
            var german = AbFlexTrans.AbFlexTrans.LoadFromFile(Path.Combine(root, "de.lang"));
            Directory.Delete(root, true);
            Assert.Equal("Others", english.GetEntry("Others"));
            Assert.Equal("kept", english.GetEntry("OwnKey"));
            Assert.Equal("Sonstiges", german.GetEntry("Others"));
            Assert.Equal("behalten", german.GetEntry("OwnKey"));
            Assert.Equal("", german.GetEntry("SocialMessage"));
        }
    }
}
