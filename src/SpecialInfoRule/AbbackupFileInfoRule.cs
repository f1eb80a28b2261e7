/*
 * Rule that matches items whose path ends in the extension ".abbackup", ignoring case; a null item
 * or a null path never matches.
 */
using System.IO;
using FolderEngine;
using FolderVisualizer.Interfaces;

namespace FolderVisualizer.SpecialInfoRule
{
    public class AbbackupFileInfoRule : ISpecialInfoRule
    {
        public bool IsSupported(FileSystemItem fileSystemItem)
        {
            if (fileSystemItem == null)
            {
                return false;
            }

            if (fileSystemItem.FullPath == null)
            {
                return false;
            }

            return Path.GetExtension(fileSystemItem.FullPath).ToLower().Equals(".abbackup");
        }
    }
}
