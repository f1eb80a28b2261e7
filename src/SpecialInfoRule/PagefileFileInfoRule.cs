/*
 * Rule that matches an item whose file name is "pagefile.sys", ignoring case. The folder is not
 * checked, so the name matches anywhere; a null item or path never matches.
 */
using System;
using System.IO;
using FolderEngine;
using FolderVisualizer.Interfaces;

namespace FolderVisualizer.SpecialInfoRule
{
    public class PagefileFileInfoRule : ISpecialInfoRule
    {
        public bool IsSupported(FileSystemItem fileSystemItem)
        {
            if (fileSystemItem == null)
            {
                return false;
            }

            return fileSystemItem.FullPath != null &&
                Path.GetFileName(fileSystemItem.FullPath).ToLower().Equals("pagefile.sys");
        }
    }
}
