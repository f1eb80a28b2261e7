/*
 * Groups scanned files by file type for the file-types panel, and keeps the matching detail list
 * and pie slices current. Scan messages from the Mediator feed every found file into baseList.
 * CreateFileTypeList runs on background tasks and splits baseList, or the part under a chosen
 * folder, into one FileTypeItem per non-empty category. It sorts them by size and publishes them
 * as FileTypesCollection and PieModels. GetFilesCorrespondingToSelection then fills
 * SelectedFileSystemItems with the files of the category chosen in SelectedFileTypesFilter, and
 * baseList is also the lock that keeps additions, clearing and rebuilds from overlapping.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using AbSettings;
using FolderEngine;
using FolderVisualizer.BehaviorPatterns;
using FolderVisualizer.Extensions;
using FolderVisualizer.Factories;
using FolderVisualizer.Models;
using FolderVisualizer.MVVMHelper;
using System.Threading.Tasks;
using Microsoft.Win32;
using System.IO;
using System.Diagnostics;

namespace FolderVisualizer.ViewModels
{
    public class FileTypesViewModel : ViewModelBase
    {
        #region Fields
        /// <summary>
        /// Every scanned file seen so far, wrapped for display. NewEntryCallback fills it, Rescan
        /// empties it and CreateFileTypeList reads it. It is also the lock object, and it is taken
        /// first wherever two locks are held.
        /// </summary>
        private List<FileSystemItemWithInfoIcon> baseList;
        /// <summary>
        /// In this class it is only emptied by Rescan and held as the second lock next to baseList.
        /// </summary>
        private readonly Dictionary<int, List<FileSystemItem>> _internalFileEntries;
        private ObservableCollection<FileSystemItemWithInfoIcon> _selectedFileSystemItems;
        /// <summary>
        /// When the last rebuild finished, or when the view model was created; NewEntryCallback
        /// starts no new rebuild within three seconds of it.
        /// </summary>
        private DateTime _lastCheck;
        private List<FileTypeItem> _fileTypesCollection;
        private List<PieModel> _pieModels;
        private ObservableCollection<FileTypesFilterClass> _fileTypesFilterClasses;
        
        private FileTypes _fileTypesFilter;
        private Visibility _overViewVisibility;
        private Visibility _detailedViewVisibility;
        private Visibility _listVisibility;
        private Visibility _pieChartVisibility;
        /// <summary>
        /// Sum of all drive sizes from AllDrivesInitialized, and 0 until that message arrives; it
        /// is the parent size whenever the whole data set is grouped.
        /// </summary>
        private ulong _totalDriveSize;
        private bool _isProgressActive;
        private Visibility _progressVisibility;
        #endregion

        #region Properties
        public ICommand GraphicalViewCommand { get; set; }
        public ICommand ListViewCommand { get; set; }
        public ICommand OpenInFolderCommand { get; set; }
        public ICommand CopyPathCommand { get; set; }
        public ObservableCollection<FileTypesFilterClass> FileTypesFilterClasses
        {
            get { return _fileTypesFilterClasses; }
            set
            {
                _fileTypesFilterClasses = value;
                InvokePropertyChanged("FileTypesFilterClasses");
            }
        }

        /// <summary>
        /// Setting the filter switches the panels first and then rebuilds SelectedFileSystemItems
        /// from the current FileTypesCollection, so the detail list matches the new choice.
        /// Overview shows the overview panel; every other value shows the detail panel.
        /// </summary>
        public FileTypes SelectedFileTypesFilter
        {
            get { return _fileTypesFilter; }
            set
            {
                _fileTypesFilter = value;
                if (_fileTypesFilter == FileTypes.Overview)
                {
                    OverviewVisibility = Visibility.Visible;
                    DetailedViewVisibility = Visibility.Collapsed;
                }
                else
                {
                    OverviewVisibility = Visibility.Collapsed;
                    DetailedViewVisibility = Visibility.Visible;
                }
                GetFilesCorrespondingToSelection();
                InvokePropertyChanged("SelectedFileTypesFilter");
            }
        }
        
        /// <summary>
        /// The setter raises no change notification; CreateFileTypeList and Rescan raise
        /// FileTypesCollection themselves once the new list is in place.
        /// </summary>
        public List<FileTypeItem> FileTypesCollection
        {
            get { return _fileTypesCollection; }
            set
            {
                _fileTypesCollection = value;
            }
        }

        /// <summary>
        /// One slice per file type of FileTypesCollection, for the graphical view.
        /// </summary>
        public List<PieModel> PieModels
        {
            get { return _pieModels; }
            set
            {
                _pieModels = value;
                InvokePropertyChanged("PieModels");
            }
        }

        public ObservableCollection<FileSystemItemWithInfoIcon> SelectedFileSystemItems
        {
            get { return _selectedFileSystemItems; }
            set
            {
                _selectedFileSystemItems = value;
                InvokePropertyChanged("SelectedFileSystemItems");
            }
        }

        public Visibility OverviewVisibility
        {
            get { return _overViewVisibility; }
            set
            {
                _overViewVisibility = value;
                InvokePropertyChanged("OverviewVisibility");
            }
        }

        public Visibility DetailedViewVisibility
        {
            get { return _detailedViewVisibility; }
            set
            {
                _detailedViewVisibility = value;
                InvokePropertyChanged("DetailedViewVisibility");
            }
        }

        public Visibility ListVisibility
        {
            get { return _listVisibility; }
            set
            {
                _listVisibility = value;
                InvokePropertyChanged("ListVisibility");
            }
        }

        public Visibility PieChartVisibility
        {
            get { return _pieChartVisibility; }
            set
            {
                _pieChartVisibility = value;
                InvokePropertyChanged("PieChartVisibility");
            }
        }

        public bool IsProgressActive
        {
            get { return _isProgressActive; }
            set
            {
                _isProgressActive = value;
                InvokePropertyChanged("IsProgressActive");
            }
        }

        public Visibility ProgressVisibility
        {
            get { return _progressVisibility; }
            set
            {
                _progressVisibility = value;
                InvokePropertyChanged("ProgressVisibility");
            }
        }
        #endregion

        #region Constructor
        public FileTypesViewModel()
        {
            _internalFileEntries = new Dictionary<int, List<FileSystemItem>>();
            SelectedFileSystemItems = new ObservableCollection<FileSystemItemWithInfoIcon>();
            FileTypesCollection = new List<FileTypeItem>();
            _fileTypesFilter = FileTypes.Overview;
            baseList = new List<FileSystemItemWithInfoIcon>();

            // The view starts in overview mode, with the list rather than the chart as the visible
            // detail view.
            OverviewVisibility = Visibility.Visible;
            DetailedViewVisibility = Visibility.Collapsed;
            PieChartVisibility = Visibility.Collapsed;
            ListVisibility = Visibility.Visible;

            ListViewCommand = new RelayCommand(ShowListView);
            GraphicalViewCommand = new RelayCommand(ShowGraphicalView);
            OpenInFolderCommand = new RelayCommand(OpenInFolder);
            CopyPathCommand = new RelayCommand(CopyPath);

            // One filter choice for each of the seven FileTypes values that the selection switch
            // handles, each with its text from Language.Instance.
            FileTypesFilterClasses = new ObservableCollection<FileTypesFilterClass>();
            FileTypesFilterClasses.Add(new FileTypesFilterClass { Description = Language.Instance.FileTypesOverview, FileTypesFilter = FileTypes.Overview });
            FileTypesFilterClasses.Add(new FileTypesFilterClass { Description = Language.Instance.FileTypesAudio, FileTypesFilter = FileTypes.Audio });
            FileTypesFilterClasses.Add(new FileTypesFilterClass { Description = Language.Instance.FileTypesVideo, FileTypesFilter = FileTypes.Video });
            FileTypesFilterClasses.Add(new FileTypesFilterClass { Description = Language.Instance.FileTypesPictures, FileTypesFilter = FileTypes.Picture });
            FileTypesFilterClasses.Add(new FileTypesFilterClass { Description = Language.Instance.FileTypesDocuments, FileTypesFilter = FileTypes.Document });
            FileTypesFilterClasses.Add(new FileTypesFilterClass { Description = Language.Instance.FileTypesCompressed, FileTypesFilter = FileTypes.Compressed });
            FileTypesFilterClasses.Add(new FileTypesFilterClass { Description = Language.Instance.FileTypesOther, FileTypesFilter = FileTypes.Other });

            // All later state changes arrive through these Mediator messages. ViewingChart and
            // ViewingList are also what this class's own view commands send, so it reacts to its
            // own buttons the same way it reacts to other senders.
            Mediator.Instance.Register(MediatorMessages.NewEntryAdded, NewEntryCallback);
            Mediator.Instance.Register(MediatorMessages.ScanningHasFinished, ScanningFinishedCallback);
            Mediator.Instance.Register(MediatorMessages.FolderChanged, FolderChanged);
            Mediator.Instance.Register(MediatorMessages.ScanningHasStarted, ScanningStarted);
            Mediator.Instance.Register(MediatorMessages.Rescan, Rescan);
            Mediator.Instance.Register(MediatorMessages.AllDrivesInitialized, AllDrivesInitialized);
            Mediator.Instance.Register(MediatorMessages.ChangeFilterView, ChangeFilterView);
            Mediator.Instance.Register(MediatorMessages.ViewingChart, ViewingChart);
            Mediator.Instance.Register(MediatorMessages.ViewingList, ViewingList);

            // Starting the throttle clock here means entries arriving in the first three seconds
            // only fill baseList.
            _lastCheck = DateTime.Now;

            IsProgressActive = false;
            ProgressVisibility = Visibility.Hidden;
        }

        /// <summary>
        /// Copies the full path only when the command parameter is a wrapped item whose file still
        /// exists on disk; anything else does nothing.
        /// </summary>
        private void CopyPath(object obj)
        {
            var itemWithInfoIcon = obj as FileSystemItemWithInfoIcon;
            if(itemWithInfoIcon == null)
                return;

            if (!File.Exists(itemWithInfoIcon.FileSystemItem.FullPath))
                return;

            Clipboard.SetText(itemWithInfoIcon.FileSystemItem.FullPath);
        }
        private void OpenInFolder(object obj)
        {
            var itemWithInfoIcon = obj as FileSystemItemWithInfoIcon;
            if (itemWithInfoIcon == null)
                return;

            if (!File.Exists(itemWithInfoIcon.FileSystemItem.FullPath))
                return;
            // With the "/select," switch, Explorer opens the containing folder with this file
            // highlighted. It does not open the file itself. The quotes keep a path with spaces or
            // commas as one argument.
            var argument = "/select, \"" + itemWithInfoIcon.FileSystemItem.FullPath + "\"";
            Process.Start("explorer.exe", argument);
        }

        /// <summary>
        /// Broadcasts instead of switching panels directly, so every registered view model hears
        /// the change, this one included through ViewingChart.
        /// </summary>
        private void ShowGraphicalView(object obj)
        {
            Mediator.Instance.NotifyColleagues(MediatorMessages.ViewingChart, null);
        }

        private void ShowListView(object obj)
        {
            Mediator.Instance.NotifyColleagues(MediatorMessages.ViewingList, null);
        }

        private void ViewingChart(object obj)
        {
            ListVisibility = Visibility.Collapsed;
            PieChartVisibility = Visibility.Visible;
        }

        private void ViewingList(object obj)
        {
            ListVisibility = Visibility.Visible;
            PieChartVisibility = Visibility.Collapsed;
        }

        #endregion

        #region Callbacks
        /// <summary>
        /// Shows the busy indicator; CreateFileTypeList hides it again when a rebuild ends.
        /// </summary>
        private void ScanningStarted(object obj)
        {
            IsProgressActive = true;
            ProgressVisibility = Visibility.Visible;
        }
        /// <summary>
        /// Takes an ItemAddedEventArgs, and any other non-null payload fails the cast. It adds
        /// every file in the entry's Traverse sequence to baseList and skips folders. A rebuild
        /// starts only if more than three seconds have passed since the last one: 2 s after it the
        /// files just wait in baseList, while 4 s after it a rebuild over the whole baseList
        /// starts.
        /// </summary>
        private void NewEntryCallback(object obj)
        {
            if (obj == null)
                return;

            var arg = (ItemAddedEventArgs)obj;

            lock (baseList)
            lock (_internalFileEntries)
            {
                foreach (var item in arg.Entry.Traverse().Where(fileSystemItem => fileSystemItem.FileSystemItemType == FileSystemItemTypeEnum.File))
                    baseList.Add(new FileSystemItemWithInfoIcon(item));
            }
            if ((DateTime.Now - _lastCheck).TotalSeconds <= 3)
                return;

            // _lastCheck moves only when a rebuild ends, so entries arriving while one runs can
            // start more tasks; these wait on the baseList lock and run one after the other.
            Task.Factory.StartNew(() => CreateFileTypeList(_totalDriveSize));
        }

        /// <summary>
        /// A finished scan always rebuilds without the three-second wait, so files held back by
        /// NewEntryCallback get counted; payloads other than a DriveScanner are ignored.
        /// </summary>
        private void ScanningFinishedCallback(object obj)
        {
            var arg = obj as DriveScanner;
            if (arg == null)
                return;

            Task.Factory.StartNew(() => CreateFileTypeList(_totalDriveSize));
        }

        /// <summary>
        /// Accepts a plain tree item or a wrapped one from the detail list, and regroups only the
        /// files under it, measured against that item's own size.
        /// </summary>
        private void FolderChanged(object obj)
        {   
            var selectedItem = obj as FileSystemItem;
            if (selectedItem == null)
            {
                var itemWithIcon = obj as FileSystemItemWithInfoIcon;
                if (itemWithIcon == null)
                    return;
                selectedItem = itemWithIcon.FileSystemItem;

            }

            Task.Factory.StartNew(() => CreateFileTypeList(selectedItem.Size, selectedItem));
        }

        /// <summary>
        /// A FileTypeItem chosen in the overview becomes the filter, which switches to the detail
        /// panel for that type.
        /// </summary>
        private void ChangeFilterView(object obj)
        {
            var arg = obj as FileTypeItem;

            if (arg == null)
                return;

            SelectedFileTypesFilter = arg.FileType;

            GetFilesCorrespondingToSelection();
        }

        /// <summary>
        /// Runs on the thread that sends the message. It takes both locks in NewEntryCallback's
        /// order, so a background rebuild never enumerates the lists while they are cleared. The
        /// filter goes back to Overview through its property, so the filter box and the panels follow.
        /// </summary>
        private void Rescan(object obj)
        {
            IsProgressActive = true;
            ProgressVisibility = Visibility.Visible;
            lock (baseList)
            lock (_internalFileEntries)
            {
                _internalFileEntries.Clear();
                SelectedFileSystemItems.Clear();
                FileTypesCollection.Clear();
                SelectedFileTypesFilter = FileTypes.Overview;
                baseList.Clear();
                InvokePropertyChanged("FileTypesCollection");
            }
        }

        /// <summary>
        /// A null or empty collection leaves the previous total in place.
        /// </summary>
        private void AllDrivesInitialized(object o)
        {
            var drivesCollection = o as ObservableCollection<FileSystemItem>;
            if (drivesCollection == null || !drivesCollection.Any())
                return;

            _totalDriveSize = drivesCollection.Sum(p => p.Size);
        }

        #endregion

        #region Methods
        /// <summary>
        /// Runs on a background task. With no folder, or with the ".." entry, it groups the whole
        /// baseList against the size passed in. Otherwise it groups only files whose path starts
        /// with the folder's path, against the folder size that FolderChanged passes. Holding the
        /// baseList lock for the whole run keeps NewEntryCallback and Rescan from changing the list
        /// in the middle of grouping.
        /// </summary>
        private void CreateFileTypeList(ulong parentSize, FileSystemItem fileSystemItem = null)
        {
            lock (baseList)
            {
                IsProgressActive = true;
                ProgressVisibility = Visibility.Visible;

                List<FileSystemItemWithInfoIcon> filesCollectionSource;
                if (fileSystemItem != null)
                {
                    // ".." is the "go up" entry. It falls back to the whole data set, measured
                    // against the total drive size. Other paths match by prefix, ignoring case as
                    // Windows paths do; a folder's path ends with the separator, so "C:\Foo\" does
                    // not match "C:\FooBar\".
                    if (fileSystemItem.FullPath != "..")
                        filesCollectionSource =
                            baseList.Where(p => p.FileSystemItem.FullPath.StartsWith(fileSystemItem.FullPath, StringComparison.OrdinalIgnoreCase)).ToList();
                    else
                    {
                        parentSize = _totalDriveSize;
                        filesCollectionSource = baseList;
                    }
                }
                else
                    filesCollectionSource = baseList;

                // The factory gives one FileTypeItem per category, and categories with no files
                // are left out, so the overview and the pie show only types that occur.
                var tempCollection = new List<FileTypeItem>();
                
                var fileTypeItem = FileTypeItemFactory.GetFileTypeItem(filesCollectionSource, FileTypes.Audio, parentSize);
                if (fileTypeItem.FileSystemItems.Count > 0)
                    tempCollection.Add(fileTypeItem);

                fileTypeItem = FileTypeItemFactory.GetFileTypeItem(filesCollectionSource, FileTypes.Compressed, parentSize);
                if (fileTypeItem.FileSystemItems.Count > 0) 
                    tempCollection.Add(fileTypeItem);

                fileTypeItem = FileTypeItemFactory.GetFileTypeItem(filesCollectionSource, FileTypes.Document, parentSize);
                if (fileTypeItem.FileSystemItems.Count > 0) 
                    tempCollection.Add(fileTypeItem);

                fileTypeItem = FileTypeItemFactory.GetFileTypeItem(filesCollectionSource, FileTypes.Picture, parentSize);
                if (fileTypeItem.FileSystemItems.Count > 0)
                    tempCollection.Add(fileTypeItem);

                fileTypeItem = FileTypeItemFactory.GetFileTypeItem(filesCollectionSource, FileTypes.Other, parentSize);
                if (fileTypeItem.FileSystemItems.Count > 0) 
                    tempCollection.Add(fileTypeItem);

                fileTypeItem = FileTypeItemFactory.GetFileTypeItem(filesCollectionSource, FileTypes.Video, parentSize);
                if (fileTypeItem.FileSystemItems.Count > 0) 
                    tempCollection.Add(fileTypeItem);

                //Sort list by size, largest first
                tempCollection.Sort((x, y) => y.FileTypeSizeValue.CompareTo(x.FileTypeSizeValue));

                // With type sizes 10, 50 and 30, the sort above leaves 50, 30, 10. The pie slices
                // below are built from this same list, so they follow that order and use the same
                // sizes.
                FileTypesCollection = tempCollection;
                PieModels = tempCollection.Select(p => new PieModel { Name = p.FileTypeName, SizeValue = p.FileTypeSizeValue }).ToList();

                _lastCheck = DateTime.Now;

                // Refreshes the detail list from the new collection, so it no longer holds files
                // from the previous grouping.
                GetFilesCorrespondingToSelection();

                InvokePropertyChanged("FileTypesCollection");

                IsProgressActive = false;
                ProgressVisibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Takes every FileTypeItem whose type equals the filter, merges their files and orders
        /// them by file size, largest first. The Overview case uses the same test, so it keeps only
        /// items whose FileType is Overview. The result is always a new collection, empty when
        /// nothing matches, and the lock is on whichever list instance FileTypesCollection holds at
        /// that moment.
        /// </summary>
        private void GetFilesCorrespondingToSelection()
        {
            lock (FileTypesCollection)
            {
                switch (SelectedFileTypesFilter)
                {
                    case FileTypes.Audio:
                    case FileTypes.Video:
                    case FileTypes.Picture:
                    case FileTypes.Document:
                    case FileTypes.Compressed:                    
                    case FileTypes.Other:
                    case FileTypes.Overview:
                        var filteredCollection = FileTypesCollection
                                         .Where(p => p.FileType == SelectedFileTypesFilter)
                                         .SelectMany(x => x.FileSystemItems).OrderByDescending(y => y.FileSystemItem.Size);

                        SelectedFileSystemItems = filteredCollection.Any()
                                                ? new ObservableCollection<FileSystemItemWithInfoIcon>(filteredCollection.ToList())
                                                : new ObservableCollection<FileSystemItemWithInfoIcon>();
                        break;
                }
            }
        }
        #endregion
    }
}
