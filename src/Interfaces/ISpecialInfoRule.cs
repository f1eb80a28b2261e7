using FolderEngine;

namespace FolderVisualizer.Interfaces
{
    /// <summary>
    /// Decides whether an entry gets a special information dialog.
    /// </summary>
    public interface ISpecialInfoRule
    {
        bool IsSupported(FileSystemItem fileSystemItem);
    }
}
