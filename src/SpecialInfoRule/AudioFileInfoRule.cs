/*
 * Rule that matches only an item that is not null, has type File and is classified as audio. The
 * checks run in that order and reject at the first failure.
 */
using FolderEngine;
using FolderVisualizer.Interfaces;

namespace FolderVisualizer.SpecialInfoRule
{
    public class AudioFileInfoRule : ISpecialInfoRule
    {
        public bool IsSupported(FileSystemItem fileSystemItem)
        {
            if (fileSystemItem == null)
            {
                return false;
            }

            if (fileSystemItem.FileSystemItemType != FileSystemItemTypeEnum.File)
            {
                return false;
            }

            if (fileSystemItem.FileType != FileTypes.Audio)
            {
                return false;
            }

            return true;
        }
    }
}
