/*
 * Holds one file type's group of items for display: its count, its total size as a number and as
 * text, and its share of a parent size in percent. The percentage is computed only when
 * FileSystemItems is assigned, using the parent size fixed at construction. The size properties
 * re-sum the items on every read.
 */
using System.Collections.Generic;
using System.Linq;
using FolderEngine;
using FolderEngine.Helper;
using FolderVisualizer.Extensions;

namespace FolderVisualizer.Models
{
    public class FileTypeItem
    {
        private string _fileTypeName;
        private double _fileTypePercentage;
        private ulong _parentSize;
        private FileTypes _fileType;
        private List<FileSystemItemWithInfoIcon> _fileSystemItems;

        public FileTypes FileType
        {
            get
            {
                return _fileType;
            }
            set
            {
                _fileType = value;
            }
        }

        public List<FileSystemItemWithInfoIcon> FileSystemItems
        {
            get
            {
                return _fileSystemItems;
            }
            set
            {
                _fileSystemItems = value;
                // Runs on each assignment, including the one in the constructor, where _parentSize
                // is still 0, so nothing is computed there.
                CalculatePercentage();
            }
        }

        public string FileTypeName
        {
            get
            {
                return _fileTypeName;
            }
            set
            {
                _fileTypeName = value;
            }
        }

        public string FileTypeCount
        {
            get
            {
                return string.Format("{0}", _fileSystemItems.Count);
            }
        }

        public long FileTypeSizeValue
        {
            get
            {
                // Uses the ulong Sum extension; Convert.ToInt64 throws OverflowException for
                // totals above long.MaxValue.
                return System.Convert.ToInt64(_fileSystemItems.Sum(p => p.FileSystemItem.Size));
            }
        }

        public string FileTypeSize
        {
            get
            {
                return FileSizeHelper.GetSizeAsString(System.Convert.ToInt64(_fileSystemItems.Sum(p => p.FileSystemItem.Size)));
            }
        }

        public double FileTypePercentage
        {
            get
            {
                return _fileTypePercentage;
            }
            set
            {
                _fileTypePercentage = value;
            }
        }

        public FileTypeItem() : this(0UL)
        {
        }

        public FileTypeItem(ulong parentSize)
        {
            FileSystemItems = new List<FileSystemItemWithInfoIcon>();
            _parentSize = parentSize;
        }

        private void CalculatePercentage()
        {
            // With no parent size or a zero total, the previous percentage is kept, which is 0 for
            // a new item.
            if (_parentSize == 0)
                return;
            ulong totalFileTypeSize;
            totalFileTypeSize = FileSystemItems.Sum(p => p.FileSystemItem.Size);
            if (totalFileTypeSize == 0)
                return;

            // For 250 bytes of a 1000-byte parent this gives 25.0.
            _fileTypePercentage = ((double) totalFileTypeSize/_parentSize)*100;
        }
    }
}
