/*
 * Rule that matches an item whose file name is "hiberfil.sys", ignoring case, in any folder; a
 * null item or a null path never matches.
 */
using System.IO;
using FolderEngine;
using FolderVisualizer.Interfaces;

namespace FolderVisualizer.SpecialInfoRule
{
    public class HyperfilFileInfoRule : ISpecialInfoRule
    {
        public bool IsSupported(FileSystemItem fileSystemItem)
        {
            if (fileSystemItem == null)
            {
                return false;
            }

            return fileSystemItem.FullPath != null &&
                Path.GetFileName(fileSystemItem.FullPath).ToLower().Equals("hiberfil.sys");
        }
    }
}
