using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using AbSettings;
using FolderEngine;
using FolderVisualizer.BehaviorPatterns;
using FolderVisualizer.Models;
using FolderVisualizer.MVVMHelper;

namespace FolderVisualizer.ViewModels
{
    /// <summary>
    /// Lists the drives, runs one DriveScanner per drive and shows the entries of the selected
    /// folder. Scan results go out to the other view models as Mediator messages.
    /// </summary>
    public class OverviewViewModel : ViewModelBase
    {
        private readonly Dispatcher _dispatcher;
        /// <summary>
        /// Drives are matched by reference, since these items are keys.
        /// </summary>
        private readonly Dictionary<FileSystemItem, DriveScanner> _scanners = new Dictionary<FileSystemItem, DriveScanner>();
        /// <summary>
        /// This holds the last path scanned per drive, so Rescan repeats a pathtoscan folder rather
        /// than the whole drive.
        /// </summary>
        private readonly Dictionary<FileSystemItem, string> _scannedPaths = new Dictionary<FileSystemItem, string>();
        private ObservableCollection<FileSystemItemWithInfoIcon> _detailedItems;
        private Visibility _drivesVisibility;
        private Visibility _detailedViewVisibility;

        public OverviewViewModel()
        {
            // The dispatcher is captured here, so the view model must be built on the UI thread
            // for ItemAdded to post to it.
            _dispatcher = Dispatcher.CurrentDispatcher;
            Drives = new ObservableCollection<FileSystemItem>();
            DetailedItems = new ObservableCollection<FileSystemItemWithInfoIcon>();
            RescanCommand = new RelayCommand(Rescan);
            ShowDetailedView(false);

            // Mediator offers no unregister, so these callbacks live as long as the process.
            Mediator.Instance.Register(MediatorMessages.AllViewModelsInitialized, AllViewModelsInitialized);
            Mediator.Instance.Register(MediatorMessages.StartScanning, StartScanning);
            Mediator.Instance.Register(MediatorMessages.FromOverviewToDetailedView, o => ShowDetailedView(true));
            Mediator.Instance.Register(MediatorMessages.FolderChanged, FolderChanged);
        }

        public ICommand RescanCommand { get; set; }

        public ObservableCollection<FileSystemItem> Drives { get; }

        public ObservableCollection<FileSystemItemWithInfoIcon> DetailedItems
        {
            get { return _detailedItems; }
            set
            {
                _detailedItems = value;
                InvokePropertyChanged("DetailedItems");
            }
        }

        public Visibility DrivesVisibility
        {
            get { return _drivesVisibility; }
            set
            {
                _drivesVisibility = value;
                InvokePropertyChanged("DrivesVisibility");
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

        /// <summary>
        /// Lists the ready drives, then scans the path given as pathtoscan, if any.
        /// </summary>
        private void AllViewModelsInitialized(object obj)
        {
            // Drives that are not ready, such as a disc drive without a disc, are skipped. Ready
            // drives are only listed, not scanned.
            foreach (var driveInfo in DriveInfo.GetDrives().Where(d => d.IsReady))
            {
                var drive = new FileSystemItem(driveInfo.Name, driveInfo.RootDirectory.FullName,
                    (ulong)(driveInfo.TotalSize - driveInfo.TotalFreeSpace), FileSystemItemTypeEnum.Drive)
                {
                    TotalSize = driveInfo.TotalSize,
                    FreeSpace = driveInfo.TotalFreeSpace
                };
                var scanner = new DriveScanner(drive);
                scanner.OnItemAdded += ItemAdded;
                scanner.OnScanningFinished += ScanningFinished;
                _scanners[drive] = scanner;
                Drives.Add(drive);
            }
            // This is sent before any scan starts, so every drive's Children are still empty.
            Mediator.Instance.NotifyColleagues(MediatorMessages.AllDrivesInitialized, Drives);

            string pathToScan;
            if (App.CommandLineParameters == null || !App.CommandLineParameters.TryGetValue("pathtoscan", out pathToScan))
                return;
            // A relative path resolves against the working directory. An invalid path throws here.
            var fullPath = Path.GetFullPath(pathToScan);
            // The longest matching root wins, so a volume mounted at C:\Mount\ is chosen over C:\.
            // A path on no listed drive is not scanned.
            var holdingDrive = Drives.Where(d => fullPath.StartsWith(d.FullPath, StringComparison.OrdinalIgnoreCase))
                .OrderByDescending(d => d.FullPath.Length).FirstOrDefault();
            if (holdingDrive != null)
                StartScan(holdingDrive, fullPath);
        }

        private void StartScanning(object obj)
        {
            var drive = obj as FileSystemItem;
            // Only drives listed by AllViewModelsInitialized can be scanned. Any other argument is
            // ignored.
            if (drive != null && _scanners.ContainsKey(drive))
                StartScan(drive, drive.FullPath);
        }

        private void StartScan(FileSystemItem drive, string path)
        {
            // The path is stored before the scan starts, so Rescan can repeat it.
            _scannedPaths[drive] = path;
            // Listeners hear about the start before StartScanIn can send its first NewEntryAdded.
            Mediator.Instance.NotifyColleagues(MediatorMessages.ScanningHasStarted, drive);
            _scanners[drive].StartScanIn(path);
        }

        /// <summary>
        /// Runs on the scanner's thread; the drive's Children, which the views show, change on the UI
        /// thread only.
        /// </summary>
        private void ItemAdded(ItemAddedEventArgs args)
        {
            // BeginInvoke only queues the change, so NewEntryAdded listeners may run before the
            // entry is in Children.
            _dispatcher.BeginInvoke(new Action(() => args.Root.Children.Add(args.Entry)));
            Mediator.Instance.NotifyColleagues(MediatorMessages.NewEntryAdded, args);
        }

        private void ScanningFinished(DriveScanner driveScanner)
        {
            // Rescan picks drives by this flag.
            driveScanner.FileSystemItem.GotScanned = true;
            Mediator.Instance.NotifyColleagues(MediatorMessages.ScanningHasFinished, driveScanner);
        }

        /// <summary>
        /// Shows the folder's entries, largest first, under a ".." row that leads to its parent. At a
        /// drive root the ".." row leads to itself, and choosing it shows the drive list again.
        /// </summary>
        private void FolderChanged(object obj)
        {
            // Both bare items and their info-icon wrappers are accepted.
            var folder = obj as FileSystemItem ?? (obj as FileSystemItemWithInfoIcon)?.FileSystemItem;
            if (folder == null)
                return;
            if (folder.FileSystemItemType == FileSystemItemTypeEnum.PARENT_DIR)
            {
                ShowDetailedView(false);
                return;
            }

            var parentRow = new FileSystemItemWithInfoIcon();
            // A folder without a Parent, such as a drive, gets a ".." row that points to that row
            // itself.
            parentRow.ParentItem = folder.Parent == null ? parentRow : new FileSystemItemWithInfoIcon(folder.Parent);
            var items = new ObservableCollection<FileSystemItemWithInfoIcon> { parentRow };
            // ToList takes a snapshot of the sorted entries. The sort is stable, so equal sizes
            // keep scan order.
            foreach (var entry in folder.Children.OrderByDescending(c => c.Size).ToList())
                items.Add(new FileSystemItemWithInfoIcon(entry));
            DetailedItems = items;
            ShowDetailedView(true);
        }

        private void ShowDetailedView(bool detailed)
        {
            DrivesVisibility = detailed ? Visibility.Collapsed : Visibility.Visible;
            DetailedViewVisibility = detailed ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Empties the scanned drives' results in every view and scans the same paths again. Does
        /// nothing while a scan runs or before any drive was scanned.
        /// </summary>
        private void Rescan(object obj)
        {
            // Any running scan blocks the whole rescan.
            if (_scanners.Values.Any(s => s.IsScanning) || !Drives.Any(d => d.GotScanned))
                return;
            // Rescan is sent first so listeners drop what they hold before Children are cleared.
            Mediator.Instance.NotifyColleagues(MediatorMessages.Rescan, null);
            // The drives are listed before GotScanned is cleared, because that flag is what
            // selects them.
            var scannedDrives = Drives.Where(d => d.GotScanned).ToList();
            foreach (var drive in scannedDrives)
            {
                drive.Children.Clear();
                drive.GotScanned = false;
            }
            DetailedItems = new ObservableCollection<FileSystemItemWithInfoIcon>();
            ShowDetailedView(false);
            // Sending AllDrivesInitialized again lets listeners rebuild from the emptied drives.
            Mediator.Instance.NotifyColleagues(MediatorMessages.AllDrivesInitialized, Drives);
            foreach (var drive in scannedDrives)
                StartScan(drive, _scannedPaths[drive]);
        }
    }
}
