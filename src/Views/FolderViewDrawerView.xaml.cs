/*
 * Code-behind for the folder drawer tree. It pushes the tree's selected data item into
 * FolderViewDrawerViewModel and tells that view model when the mouse leaves. Both handlers do
 * nothing when DataContext is another type. It also registers for FolderChanged messages and
 * remembers the last TreeViewItem that raised Selected.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FolderVisualizer.BehaviorPatterns;
using FolderVisualizer.Models;
using FolderVisualizer.ViewModels;

namespace FolderVisualizer.Views
{
    /// <summary>
    /// Interaktionslogik für FolderViewDrawerView.xaml
    /// </summary>
    public partial class FolderViewDrawerView : UserControl
    {
        private TreeViewItem _lastSelectedItem;

        public FolderViewDrawerView()
        {
            InitializeComponent();
            Mediator.Instance.Register(MediatorMessages.FolderChanged, FolderChanged);
        }

        private void FolderChanged(object obj)
        {
        }

        private void SelectionChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // The guards make the handler a no-op when DataContext is not the drawer view model or
            // the sender is not a TreeView.
            var dc = DataContext as FolderViewDrawerViewModel;
            if (dc == null)
                return;

            var treeView = sender as TreeView;
            if (treeView == null)
                return;

            // TreeView.SelectedItem is the bound data item, not its TreeViewItem container.
            dc.SelectedItem = treeView.SelectedItem;
        }

        private void DrawerTreeView_OnSelected(object sender, RoutedEventArgs e)
        {
            // Selected bubbles up from the container, so OriginalSource is the TreeViewItem. Any
            // other source stores null.
            _lastSelectedItem = e.OriginalSource as TreeViewItem;
        }

        private void UIElement_OnMouseLeave(object sender, MouseEventArgs e)
        {
            var dc = DataContext as FolderViewDrawerViewModel;
            dc?.MouseLeft();
        }
    }
}
