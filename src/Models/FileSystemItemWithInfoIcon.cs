/*
 * Wraps a FileSystemItem for a view, adding an info command and a visibility value for an info
 * icon. The constructor puts in a placeholder ".." item when given null and marks any item named
 * ".." as a parent-directory entry. It then asks SpecialInfoFactory whether special information
 * exists, and shows the icon only if it does. Running InfoCommand sends the wrapped item through
 * the mediator with the message that requests the file information dialog. Equality and hashing go
 * by FullPath, so two wrappers around items with the same path compare equal.
 */
using System.Windows;
using System.Windows.Input;
using FolderEngine;
using FolderVisualizer.BehaviorPatterns;
using FolderVisualizer.Factories;
using FolderVisualizer.MVVMHelper;

namespace FolderVisualizer.Models
{
    public class FileSystemItemWithInfoIcon : AbSettings.ViewModelBase
    {
        private Visibility _infoIconVisibility;
        private FileSystemItemWithInfoIcon _parentItem;
        private FileSystemItem _fileSystemItem;

        public ICommand InfoCommand { get; set; }

        public FileSystemItem FileSystemItem
        {
            get { return _fileSystemItem; }
            set
            {
                _fileSystemItem = value;
                InvokePropertyChanged("FileSystemItem");
            }
        }

        public FileSystemItemWithInfoIcon ParentItem
        {
            get { return _parentItem; }
            // Unlike the other properties, this setter raises no change notification, so bindings
            // to ParentItem are not told when it changes.
            set { _parentItem = value; }
        }

        public Visibility InfoIconVisibility
        {
            get { return _infoIconVisibility; }
            set
            {
                _infoIconVisibility = value;
                InvokePropertyChanged("InfoIconVisibility");
            }
        }

        public FileSystemItemWithInfoIcon()
            : this(null)
        {

        }

        public FileSystemItemWithInfoIcon(FileSystemItem fileSystemItem)
        {
            // A null argument yields an item with name and path "..", size 0 and type File; the
            // check below then turns its type into PARENT_DIR.
            this.FileSystemItem = fileSystemItem ?? new FileSystemItem("..", "..", 0, FileSystemItemTypeEnum.File);

            if (FileSystemItem.Name.Equals(".."))
            {
                this.FileSystemItem.FileSystemItemType = FileSystemItemTypeEnum.PARENT_DIR;
            }

            InfoCommand = new RelayCommand(DisplayInfo);

            // Hidden, unlike Collapsed, still reserves the icon's space in layout.
            this.InfoIconVisibility = SpecialInfoFactory.CheckForSpecialInfos(FileSystemItem) ? Visibility.Visible : Visibility.Hidden;
        }

        private void DisplayInfo(object obj)
        {
            BehaviorPatterns.Mediator.Instance.NotifyColleagues(MediatorMessages.ShowFileInformationDialog, FileSystemItem);
        }

        public override bool Equals(object obj)
        {
            var item1 = obj as FileSystemItemWithInfoIcon;
            if (item1 == null)
            {
                return false;
            }
            // The string comparison is ordinal and case-sensitive, so paths that differ only in
            // letter case count as different items.
            return item1.FileSystemItem.FullPath.Equals(this.FileSystemItem.FullPath);
        }

        public bool Equals(FileSystemItemWithInfoIcon item)
        {
            if (item == null)
            {
                return false;
            }
            return item.FileSystemItem.FullPath.Equals(this.FileSystemItem.FullPath);
        }

        public override int GetHashCode()
        {
            // Hashes the same FullPath that Equals compares, so wrappers that are equal also get
            // equal hash codes.
            return this.FileSystemItem.FullPath.GetHashCode();
        }

        public static bool operator ==(FileSystemItemWithInfoIcon a, FileSystemItemWithInfoIcon b)
        {
            // If both are null, or both are same instance, return true.
            if (System.Object.ReferenceEquals(a, b))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            return a.FileSystemItem.FullPath.Equals(b.FileSystemItem.FullPath);
        }

        public static bool operator !=(FileSystemItemWithInfoIcon a, FileSystemItemWithInfoIcon b)
        {
            return !(a == b);
        }
    }
}
