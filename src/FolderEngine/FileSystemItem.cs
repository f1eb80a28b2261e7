using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;

namespace FolderEngine
{
    public enum FileSystemItemTypeEnum
    {
        Drive,
        Folder,
        File,
        PARENT_DIR
    }

    /// <summary>
    /// Overview is the filter for all types together; folders and drives are of type Nothing.
    /// </summary>
    public enum FileTypes
    {
        Overview,
        Audio,
        Video,
        Picture,
        Document,
        Compressed,
        Other,
        Nothing
    }

    /// <summary>
    /// A drive, folder or file of a scan. A folder's FullPath ends with the directory separator, as a
    /// drive root's does, and its Size is the sum of its subtree.
    /// </summary>
    public class FileSystemItem : INotifyPropertyChanged
    {
        /// <summary>
        /// This table is built once, when the class is first used.
        /// </summary>
        private static readonly Dictionary<string, FileTypes> FileTypesByExtension = CreateFileTypesByExtension();

        private ulong _size;
        private string _status;
        private bool _gotScanned;
        private bool _isExpanded;
        private bool _isSelected;
        private string _shellFileType;

        public event PropertyChangedEventHandler PropertyChanged;

        public FileSystemItem(string name, string fullPath, ulong size, FileSystemItemTypeEnum type)
        {
            Name = name;
            FullPath = fullPath;
            _size = size;
            FileSystemItemType = type;
            // Only files take a type from their extension. Drives and folders are Nothing.
            FileType = type == FileSystemItemTypeEnum.File ? GetFileType(name) : FileTypes.Nothing;
            Children = new ObservableCollection<FileSystemItem>();
        }

        public string Name { get; }

        public string FullPath { get; }

        public FileSystemItemTypeEnum FileSystemItemType { get; set; }

        public FileTypes FileType { get; }

        public ObservableCollection<FileSystemItem> Children { get; }

        public FileSystemItem Parent { get; set; }

        /// <summary>
        /// Bytes; for a drive the used space.
        /// </summary>
        public ulong Size
        {
            get { return _size; }
            set { _size = value; OnPropertyChanged(nameof(Size)); }
        }

        /// <summary>
        /// TotalSize and FreeSpace raise no PropertyChanged, so a binding sees only the value
        /// present when it bound.
        /// </summary>
        public long TotalSize { get; set; }

        public long FreeSpace { get; set; }

        public string Status
        {
            get { return _status; }
            set { _status = value; OnPropertyChanged(nameof(Status)); }
        }

        public bool GotScanned
        {
            get { return _gotScanned; }
            set { _gotScanned = value; OnPropertyChanged(nameof(GotScanned)); }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { _isExpanded = value; OnPropertyChanged(nameof(IsExpanded)); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; OnPropertyChanged(nameof(IsSelected)); }
        }

        public string ShellFileType
        {
            get { return _shellFileType; }
            set { _shellFileType = value; OnPropertyChanged(nameof(ShellFileType)); }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private static FileTypes GetFileType(string name)
        {
            FileTypes fileType;
            // A name without an extension gives an empty string, which is not a key, so it is
            // Other, as is any unlisted extension.
            return FileTypesByExtension.TryGetValue(Path.GetExtension(name), out fileType) ? fileType : FileTypes.Other;
        }

        private static Dictionary<string, FileTypes> CreateFileTypesByExtension()
        {
            // Each type has one space-separated list. If an extension appears in two lists, Add
            // throws and the class fails to initialize.
            var extensions = new Dictionary<FileTypes, string>
            {
                { FileTypes.Audio, ".mp3 .wav .wma .aac .flac .ogg .oga .opus .m4a .mid .midi .aif .aiff" },
                { FileTypes.Video, ".avi .mp4 .m4v .mkv .mov .wmv .mpg .mpeg .flv .webm .3gp .vob .mts .m2ts" },
                { FileTypes.Picture, ".jpg .jpeg .png .gif .bmp .tif .tiff .ico .svg .webp .heic .psd .raw .cr2 .nef" },
                { FileTypes.Document, ".txt .rtf .pdf .doc .docx .xls .xlsx .ppt .pptx .odt .ods .odp .csv .htm .html .xps .epub" },
                { FileTypes.Compressed, ".zip .rar .7z .gz .tgz .bz2 .xz .tar .cab .iso" }
            };
            // Matching ignores case and includes the dot, so "photo.JPG" is a Picture.
            var result = new Dictionary<string, FileTypes>(StringComparer.OrdinalIgnoreCase);
            foreach (var entry in extensions)
                foreach (var extension in entry.Value.Split(' '))
                    result.Add(extension, entry.Key);
            return result;
        }
    }
}
