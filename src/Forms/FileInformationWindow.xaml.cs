/*
 * Dialog that shows a given user control as its content and closes when its button is clicked.
 */
using System.Windows;
using System.Windows.Controls;

namespace FolderVisualizer.Forms
{
    /// <summary>
    /// Interaction logic for FileInformationWindow.xaml
    /// </summary>
    public partial class FileInformationWindow : Window
    {
        public FileInformationWindow(UserControl userControl)
        {
            InitializeComponent();
            // The control is shown as passed; a null control leaves the presenter empty.
            DescriptionContentPresenter.Content = userControl;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
