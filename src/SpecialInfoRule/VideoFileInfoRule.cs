/*
 * Rule that matches file items classified as video whose size is at least 300 MB. A null item, an
 * item that is not a file, or another file type never matches.
 */
using FolderEngine;
using FolderVisualizer.Interfaces;

namespace FolderVisualizer.SpecialInfoRule
{
    public class VideoFileInfoRule : ISpecialInfoRule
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

            if (fileSystemItem.FileType != FileTypes.Video)
            {
                return false;
            }

            // mindestens 300 MB
            if (fileSystemItem.Size < 314572800)
            {
                return false;
            }

            return true;
        }
    }
}
