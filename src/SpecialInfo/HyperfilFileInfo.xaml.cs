/*
 * Code-behind for a user control with no logic beyond loading its XAML layout.
 */
using System.Windows.Controls;

namespace FolderVisualizer.SpecialInfo
{
    /// <summary>
    /// Interaktionslogik für HyperfilFileInfo.xaml
    /// </summary>
    public partial class HyperfilFileInfo : UserControl
    {
        public HyperfilFileInfo()
        {
            InitializeComponent();
        }
    }
}
