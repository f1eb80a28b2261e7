using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FolderEngine;
using FolderVisualizer.BehaviorPatterns;
using FolderVisualizer.Models;
using FolderVisualizer.ViewModels;

namespace FolderVisualizer.Views
{
    /// <summary>
    /// Interaction logic for FileTypesView.xaml
    /// </summary>
    public partial class FileTypesView : UserControl
    {
        public FileTypesView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A click anywhere inside a file type row sends that row's item as the new filter. A click
        /// source that is no FrameworkElement, and items of type Nothing, send no message.
        /// </summary>
        private void UIElement_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var item = (e.OriginalSource as FrameworkElement)?.DataContext as FileTypeItem;
            if (item == null)
                return;
            if (item.FileType == FileTypes.Nothing)
                return;
            Mediator.Instance.NotifyColleagues(MediatorMessages.ChangeFilterView, item);
        }
    }
}
