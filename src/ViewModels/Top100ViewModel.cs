/*
 * Gathers the files found by a scan and shows up to 100 of them as a list or as a pie chart.
 * Mediator messages drive it. New entries add their files to baseList and, at most about every
 * three seconds, trigger a recompute. The end of a scan sorts baseList by size and recomputes. A
 * folder change recomputes filtered to that folder, and a rescan empties both lists.
 * CalculateTop100 rebuilds Top100Collection and PieModels under locks on baseList, then
 * Top100Collection, and sets the progress flags around the work.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using AbGui;
using AbSettings;
using FolderEngine;
using FolderEngine.Helper;
using FolderVisualizer.Annotations;
using FolderVisualizer.BehaviorPatterns;
using FolderVisualizer.Extensions;
using FolderVisualizer.Models;
using FolderVisualizer.MVVMHelper;

namespace FolderVisualizer.ViewModels
{
    public class Top100ViewModel : ViewModelBase
    {
        /// <summary>
        /// Time of the last recompute. NewEntryCallback compares against it to throttle recomputes
        /// during a scan.
        /// </summary>
        private DateTime _lastCheck;
        private readonly Dictionary<int, List<FileSystemItem>> _internalFileEntries;
        private List<FileSystemItem> _top100Collection;
        private List<PieModel> _pieModels;
        private Visibility _listVisibility;
        private Visibility _pieChartVisibility;
        /// <summary>
        /// Holds file entries only, never folders. After a scan finishes it is refilled from a copy
        /// sorted by size, largest first, so the first 100 entries are then the largest files.
        /// </summary>
        private List<FileSystemItem> baseList;
        private bool _isProgressActive;
        private Visibility _progressVisibility;

        public List<FileSystemItem> Top100Collection
        {
            get => _top100Collection;
            set
            {
                _top100Collection = value;
                InvokePropertyChanged(nameof(Top100Collection));
            }
        }

        /// <summary>
        /// One slice per file of Top100Collection, for the graphical view.
        /// </summary>
        public List<PieModel> PieModels
        {
            get => _pieModels;
            set
            {
                _pieModels = value;
                InvokePropertyChanged(nameof(PieModels));
            }
        }

        public Visibility PieChartVisibility
        {
            get => _pieChartVisibility;
            set
            {
                _pieChartVisibility = value;
                InvokePropertyChanged(nameof(PieChartVisibility));
            }
        }

        public Visibility ListVisibility
        {
            get => _listVisibility;
            set
            {
                _listVisibility = value;
                InvokePropertyChanged(nameof(ListVisibility));
            }
        }

        public bool IsProgressActive
        {
            get => _isProgressActive;
            set
            {
                _isProgressActive = value;
                InvokePropertyChanged(nameof(IsProgressActive));
            }
        }

        public Visibility ProgressVisibility
        {
            get => _progressVisibility;
            set
            {
                _progressVisibility = value;
                InvokePropertyChanged(nameof(ProgressVisibility));
            }
        }

        public ICommand ListViewCommand { get; set; }

        public ICommand GraphicalViewCommand { get; set; }

        public ICommand OpenInFolderCommand { get; set; }

        public ICommand CopyPathCommand { get; set; }

        public Top100ViewModel()
        {
            Top100Collection = new List<FileSystemItem>();
            _internalFileEntries = new Dictionary<int, List<FileSystemItem>>();
            // Starting the clock at construction means entries that arrive within three seconds of
            // creation do not trigger a recompute.
            _lastCheck = DateTime.Now;
            baseList = new List<FileSystemItem>();

            ListViewCommand = new RelayCommand(ShowListView);
            GraphicalViewCommand = new RelayCommand(ShowGraphicalView);
            OpenInFolderCommand = new RelayCommand(OpenInFolder);
            CopyPathCommand = new RelayCommand(CopyPath);

            // Each handler registered here runs when another colleague sends that message. The
            // handlers touch shared lists, which is why they lock.
            Mediator.Instance.Register(MediatorMessages.NewEntryAdded, NewEntryCallback);
            Mediator.Instance.Register(MediatorMessages.ScanningHasFinished, ScanningFinishedCallback);
            Mediator.Instance.Register(MediatorMessages.FolderChanged, FolderChanged);
            Mediator.Instance.Register(MediatorMessages.ScanningHasStarted, ScanningHasStarted);
            Mediator.Instance.Register(MediatorMessages.Rescan, Rescan);
            Mediator.Instance.Register(MediatorMessages.ViewingChart, ViewingChart);
            Mediator.Instance.Register(MediatorMessages.ViewingList, ViewingList);

            // The list view is shown at first, and progress stays hidden until a scan or rescan
            // starts.
            PieChartVisibility = Visibility.Collapsed;
            ListVisibility = Visibility.Visible;
            ProgressVisibility = Visibility.Hidden;
            IsProgressActive = false;
        }

        private void CopyPath(object obj)
        {
            // Only a FileSystemItem whose file still exists on disk is copied. Anything else does
            // nothing.
            if (!(obj is FileSystemItem item))
                return;

            if (!File.Exists(item.FullPath))
                return;

            Clipboard.SetText(item.FullPath);
        }
        private void OpenInFolder(object obj)
        {
            if (!(obj is FileSystemItem item))
                return;

            if (!File.Exists(item.FullPath))
                return;

            // The /select switch makes Explorer open the containing folder with the file
            // highlighted. The quotes keep paths with spaces in one argument.
            var argument = "/select, \"" + item.FullPath + "\"";
            Process.Start("explorer.exe", argument);
        }

        private void ScanningHasStarted(object obj)
        {
            ProgressVisibility = Visibility.Visible;
            IsProgressActive = true;
        }

        /// <summary>
        /// Adds each file of the new entry's tree to baseList, skipping folders. Before the scan
        /// finishes, baseList is in arrival order, so an interim recompute shows the first 100
        /// files found rather than the largest.
        /// </summary>
        private void NewEntryCallback(object o)
        {
            if (o == null)
                return;

            var arg = (ItemAddedEventArgs)o;
            lock (baseList)
            {
                foreach (var item in arg.Entry.Traverse())
                {
                    if (item.FileSystemItemType != FileSystemItemTypeEnum.File)
                        continue;
                    baseList.Add(item);
                }
            }

            // Throttle example: if the last recompute was at 10:00:00, an entry at 10:00:03 (3 s)
            // returns early, while one at 10:00:03.5 recomputes. With no further entries, nothing
            // recomputes until the scan finishes.
            if ((DateTime.Now - _lastCheck).TotalSeconds <= 3)
                return;

            CalculateTop100();
        }

        private void ScanningFinishedCallback(object obj)
        {
            // Sorting runs on a background task to keep the UI thread responsive. The sorted copy
            // goes back into baseList under its lock, so the lock object stays the same and no
            // entry or rescan comes in between.
            Task.Factory.StartNew(() =>
            {
                lock (baseList)
                {
                    var fileSystemItems = baseList.OrderByDescending(p => p.Size).ToList();
                    baseList.Clear();
                    baseList.AddRange(fileSystemItems);
                    CalculateTop100();
                }
            });
        }

        /// <summary>
        /// Accepts either a plain FileSystemItem or a FileSystemItemWithInfoIcon wrapper and
        /// unwraps the latter. Any other message payload is ignored.
        /// </summary>
        private void FolderChanged(object obj)
        {
            var item = obj as FileSystemItem;
            if (item == null)
            {
                var itemWithIcon = obj as FileSystemItemWithInfoIcon;
                if (itemWithIcon == null)
                    return;
                item = itemWithIcon.FileSystemItem;
            }

            // The folder's full path becomes the prefix filter. A path of ".." lists baseList's
            // first 100 entries unfiltered.
            CalculateTop100(item.FullPath);
        }

        /// <summary>
        /// Progress is switched on here but not off. It stays visible until the next
        /// CalculateTop100 hides it.
        /// </summary>
        private void Rescan(object obj)
        {
            ProgressVisibility = Visibility.Visible;
            IsProgressActive = true;
            // Both lists are emptied in place under their locks, in CalculateTop100's order, so the
            // next scan collects from nothing.
            lock (baseList)
            lock (Top100Collection)
            {
                Top100Collection.Clear();
                baseList.Clear();
            }
        }

        /// <summary>
        /// View switching is broadcast through the mediator rather than set directly, so every
        /// colleague registered for ViewingList or ViewingChart reacts, this one included.
        /// </summary>
        private void ShowListView(object obj)
        {
            Mediator.Instance.NotifyColleagues(MediatorMessages.ViewingList, null);
        }

        private void ShowGraphicalView(object obj)
        {
            Mediator.Instance.NotifyColleagues(MediatorMessages.ViewingChart, null);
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

        /// <summary>
        /// ".." takes the first 100 entries unfiltered. Any other path keeps entries whose full
        /// path starts with it, ignoring case as Windows paths do. An empty path matches every entry.
        /// A folder's path ends with the separator, so "C:\Data\" does not match "C:\Data2\x.bin".
        /// </summary>
        private void CalculateTop100(string path = "")
        {
            lock (baseList)
            {
                lock (Top100Collection)
                {
                    // Progress is shown for the duration of the rebuild and hidden at the end,
                    // after the shell descriptions are filled in.
                    ProgressVisibility = Visibility.Visible;
                    IsProgressActive = true;
                    Top100Collection.Clear();
                    if (path == "..")
                    {
                        Top100Collection = baseList.Take(100).ToList();
                    }
                    else
                    {
                        Top100Collection = baseList.Where(p => p.FullPath.StartsWith(path, StringComparison.OrdinalIgnoreCase)).Take(100).ToList();
                    }
                    // Slices are built from the list just assigned, so they follow its order and
                    // sizes.
                    PieModels = Top100Collection.Select(p => new PieModel { Name = p.Name, SizeValue = p.Size }).ToList();
                }

                // Shell descriptions are fetched only for the entries being shown, after the inner
                // lock is released but while baseList is still locked.
                UpdateShellDescription();
                // Resetting the time here restarts the three-second throttle, whichever caller
                // triggered the recompute.
                _lastCheck = DateTime.Now;
                ProgressVisibility = Visibility.Hidden;
                IsProgressActive = false;
            }
        }

        private void UpdateShellDescription()
        {
            lock (Top100Collection)
            {
                foreach (var fileSystemItem in Top100Collection)
                {
                    // Only blank descriptions are looked up, so an item keeps its description
                    // across recomputes, and ShellHelper is called again only where it returned a
                    // blank one.
                    if (string.IsNullOrWhiteSpace(fileSystemItem.ShellFileType))
                    {
                        fileSystemItem.ShellFileType = ShellHelper.GetDescription(fileSystemItem.FullPath);
                    }
                }
            }
        }
    }
}
