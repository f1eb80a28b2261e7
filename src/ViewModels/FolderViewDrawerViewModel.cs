/*
 * Runs the drawer that shows the drive tree. AllDrivesInitialized copies the drives into
 * DrivesCollection, and choosing an item in the tree sets SelectedItem, which broadcasts
 * FolderChanged to the rest of the program. When the same FolderChanged message carries a wrapped
 * item, the highlight and expansion in the tree move to that item. The first time the chart view
 * opens, a timed hint opens and closes the drawer on its own.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using AbSettings;
using FolderEngine;
using FolderVisualizer.BehaviorPatterns;
using FolderVisualizer.Extensions;
using FolderVisualizer.Models;
using FolderVisualizer.MVVMHelper;
using System.Threading.Tasks;

namespace FolderVisualizer.ViewModels
{
    public class FolderViewDrawerViewModel : ViewModelBase
    {
        #region Fields
        private Visibility _drawerVisibility;
        private List<FileSystemItem> _drivesCollection;
        /// <summary>
        /// The raw selection from the tree; the setter forwards it unchanged with FolderChanged and
        /// raises no change notification.
        /// </summary>
        private object _selectedItem;
        /// <summary>
        /// The item that FolderChanged highlighted last, guarded by _lastSelectedItemLock because
        /// each change runs on its own task.
        /// </summary>
        private FileSystemItemWithInfoIcon _lastSelectedItem;
        private readonly object _lastSelectedItemLock = new object();
        private bool _isOpen;
        private bool _isFirstTimeChart;
        private Visibility _infoWindowVisibility;

        #endregion

        #region Properties
        public ICommand ChangeDrawerVisibilityCommand { get; set; }

        public Visibility InfoWindowVisibility
        {
            get { return _infoWindowVisibility; }
            set
            {
                _infoWindowVisibility = value;
                InvokePropertyChanged("InfoWindowVisibility");
            }
        }

        /// <summary>
        /// True only during the middle six seconds of the drawer hint.
        /// </summary>
        public bool IsFirstTimeChart
        {
            get { return _isFirstTimeChart; }
            set
            {
                _isFirstTimeChart = value;
                InvokePropertyChanged("IsFirstTimeChart");
            }
        }

        public bool IsOpen
        {
            get { return _isOpen; }
            set
            {
                _isOpen = value;
                InvokePropertyChanged("IsOpen");
            }
        }

        public Visibility DrawerVisibility
        {
            get { return _drawerVisibility; }
            set
            {
                _drawerVisibility = value;
                InvokePropertyChanged("DrawerVisibility");
            }
        }

        public List<FileSystemItem> DrivesCollection
        {
            get { return _drivesCollection; }
            set
            {
                _drivesCollection = value;
                InvokePropertyChanged("DrivesCollection");
            }
        }

        public object SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;

                Mediator.Instance.NotifyColleagues(MediatorMessages.FolderChanged, _selectedItem);
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public FolderViewDrawerViewModel()
        {
            ChangeDrawerVisibilityCommand = new RelayCommand(ChangeDrawerVisibility);
            InfoWindowVisibility = Visibility.Collapsed;
            IsOpen = false;

            Mediator.Instance.Register(MediatorMessages.AllDrivesInitialized, AllDrivesInitialized);
            Mediator.Instance.Register(MediatorMessages.FolderChanged, FolderChanged);
            Mediator.Instance.Register(MediatorMessages.Rescan, Rescan);
            Mediator.Instance.Register(MediatorMessages.DisplayDrawerInfoText, DisplayDrawerInfoText);
            Mediator.Instance.Register(MediatorMessages.ViewingChart, ViewingChart);
        }

        /// <summary>
        /// The first time the graphical view opens (remembered in G.Sk), the drawer hint plays.
        /// </summary>
        private void ViewingChart(object obj)
        {
            if (G.Sk.GetValue("Defaults.DrawerInfoTextShown", false))
                return;
            G.Sk.SetEntry("Defaults.DrawerInfoTextShown", true);
            Mediator.Instance.NotifyColleagues(MediatorMessages.DisplayDrawerInfoText, null);
        }

        /// <summary>
        /// Plays the hint on a pool thread so the sleeps do not block the sender. It shows the info
        /// window, opens the drawer after 1 s and sets IsFirstTimeChart after another 1 s. It
        /// clears that flag 6 s later, then after 1 s more closes the drawer and hides the window,
        /// about 9 s in all.
        /// </summary>
        private void DisplayDrawerInfoText(object obj)
        {
            Task.Factory.StartNew(
                () =>
                    {
                        InfoWindowVisibility = Visibility.Visible;
                        Thread.Sleep(1000);
                        IsOpen = true;
                        Thread.Sleep(1000);
                        IsFirstTimeChart = true;
                        Thread.Sleep(6000);
                        IsFirstTimeChart = false;
                        Thread.Sleep(1000);
                        IsOpen = false;
                        InfoWindowVisibility = Visibility.Collapsed;
                    });

        }

        /// <summary>
        /// Empties the list that AllDrivesInitialized copied, in place and without a change
        /// notification. It expects that message to have arrived first, since DrivesCollection is
        /// null before it.
        /// </summary>
        private void Rescan(object obj)
        {
            DrivesCollection.Clear();
        }

        #endregion

        #region Callbacks
        /// <summary>
        /// Only a wrapped item (the detail list's navigation) moves the highlight: the previous
        /// item is collapsed and deselected first. A plain item, the tree's own selection, leaves
        /// the tree as it is. Two quick changes run one after the other, so only one item stays
        /// highlighted.
        /// </summary>
        private void FolderChanged(object obj)
        {
            Task.Factory.StartNew(() =>
                {
                    var fileSystemItemWithInfoIcon = obj as FileSystemItemWithInfoIcon;
                    if (fileSystemItemWithInfoIcon == null)
                        return;
                    lock (_lastSelectedItemLock)
                    {
                        if (_lastSelectedItem != null)
                        {
                            _lastSelectedItem.FileSystemItem.IsExpanded = false;
                            _lastSelectedItem.FileSystemItem.IsSelected = false;
                        }

                        fileSystemItemWithInfoIcon.FileSystemItem.IsExpanded = true;
                        fileSystemItemWithInfoIcon.FileSystemItem.IsSelected = true;
                        _lastSelectedItem = fileSystemItemWithInfoIcon;
                    }
                });

        }

        /// <summary>
        /// ToList makes a separate list, so clearing it in Rescan leaves the sender's collection
        /// untouched; payloads of any other type are ignored.
        /// </summary>
        private void AllDrivesInitialized(object obj)
        {
            var list = obj as ObservableCollection<FileSystemItem>;
            if (list == null)
                return;

            DrivesCollection = list.ToList();

        }

        #endregion

        #region Methods/Commands
        /// <summary>
        /// Toggles the drawer. The command and MouseLeft both come here, so each call flips the
        /// current state rather than forcing it closed.
        /// </summary>
        public void ChangeDrawerVisibility(object obj)
        {
            IsOpen = !IsOpen;
        }
        #endregion

        internal void MouseLeft()
        {
            ChangeDrawerVisibility(null);
        }
    }
}
