/*
 * Rule that matches only an item whose FullPath equals Path.GetTempPath() exactly, including
 * letter case and the trailing separator.
 */
using System.IO;
using FolderEngine;
using FolderVisualizer.Interfaces;

namespace FolderVisualizer.SpecialInfoRule
{
    public class TempFolderInfoRule : ISpecialInfoRule
    {
        public bool IsSupported(FileSystemItem fileSystemItem)
        {
            if (fileSystemItem == null)
            {
                return false;
            }

            return Path.GetTempPath().Equals(fileSystemItem.FullPath);
        }
    }
}
