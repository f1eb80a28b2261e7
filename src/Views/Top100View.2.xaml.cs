using System.Windows.Controls;

namespace FolderVisualizer.Views
{
    /// <summary>
    /// Interaktionslogik für Top100View.xaml
    /// </summary>
    public partial class Top100View : UserControl
    {
        /// <summary>
        /// The view has no code-behind logic; its behaviour comes from the XAML and its view model.
        /// </summary>
        public Top100View()
        {
            InitializeComponent();
        }
    }
}
