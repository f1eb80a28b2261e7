using System;
using System.Collections.Generic;
using System.IO;

namespace FolderEngine
{
    /// <summary>
    /// Scans a folder tree on the calling thread.
    /// </summary>
    public class SearchEngine
    {
        /// <summary>
        /// Yields each entry directly in path as soon as its subtree is scanned, with that subtree
        /// under Children. Folders that may not be read are left empty, and linked folders (junctions,
        /// symbolic links) are not entered, so nothing is counted twice.
        /// </summary>
        public IEnumerable<FileSystemItem> FindAllFilesIn(string path)
        {
            foreach (var info in ReadFolder(new DirectoryInfo(path)))
                yield return CreateItem(info);
        }

        private static FileSystemItem CreateItem(FileSystemInfo info)
        {
            var file = info as FileInfo;
            if (file != null)
                return new FileSystemItem(file.Name, file.FullName, (ulong)file.Length, FileSystemItemTypeEnum.File);

            var folderPath = info.FullName.EndsWith(Path.DirectorySeparatorChar.ToString()) ? info.FullName : info.FullName + Path.DirectorySeparatorChar;
            var folder = new FileSystemItem(info.Name, folderPath, 0, FileSystemItemTypeEnum.Folder);
            if ((info.Attributes & FileAttributes.ReparsePoint) != 0)
                return folder;

            ulong size = 0;
            foreach (var childInfo in ReadFolder((DirectoryInfo)info))
            {
                var child = CreateItem(childInfo);
                child.Parent = folder;
                folder.Children.Add(child);
                size += child.Size;
            }
            folder.Size = size;
            return folder;
        }

        private static FileSystemInfo[] ReadFolder(DirectoryInfo folder)
        {
            try
            {
                return folder.GetFileSystemInfos();
            }
            catch (UnauthorizedAccessException)
            {
                return new FileSystemInfo[0];
            }
            catch (IOException)
            {
                return new FileSystemInfo[0];
            }
        }
    }
}
