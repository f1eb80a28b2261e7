/*
 * Code-behind for a user control that holds one file item. Clicking its hyperlink starts Windows
 * Explorer with that file selected. The click returns early without a given item, or when no file
 * exists at the item's path.
 */
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using FolderEngine;

namespace FolderVisualizer.SpecialInfo
{
    /// <summary>
    /// Interaktionslogik für AudioFileInfo.xaml
    /// </summary>
    public partial class AudioFileInfo : UserControl
    {
        private readonly FileSystemItem _fileSystemItem;

        public AudioFileInfo(FileSystemItem fileSystemItem)
        {
            this._fileSystemItem = fileSystemItem;
            this.InitializeComponent();
        }

        private void Hyperlink_OnClick(object sender, RoutedEventArgs e)
        {
            if (_fileSystemItem == null)
            {
                return;
            }

            if (!File.Exists(_fileSystemItem.FullPath))
            {
                return;
            }

            // shell execute /select, FullPath
            var arguments = "/select, \"" + _fileSystemItem.FullPath + "\"";
            // The quotes around the path keep any spaces inside it from splitting the /select
            // argument.
            Process.Start("explorer.exe", arguments);
        }
    }
}
