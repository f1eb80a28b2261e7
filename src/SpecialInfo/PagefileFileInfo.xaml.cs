/*
 * Code-behind for a user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace FolderVisualizer.SpecialInfo
{
    /// <summary>
    /// Interaktionslogik für PagefileFileInfo.xaml
    /// </summary>
    public partial class PagefileFileInfo : UserControl
    {
        public PagefileFileInfo()
        {
            InitializeComponent();
        }
    }
}
