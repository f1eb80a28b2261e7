/*
 * Code-behind for a user control about one folder item. Its hyperlink opens Windows Explorer with
 * that item selected. Unlike the file controls, the click goes on when the path is an existing
 * file or an existing directory.
 */
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using FolderEngine;

namespace FolderVisualizer.SpecialInfo
{
    /// <summary>
    /// Interaktionslogik für TempFolderInfo.xaml
    /// </summary>
    public partial class TempFolderInfo : UserControl
    {
        private readonly FileSystemItem _fileSystemItem;

        public TempFolderInfo(FileSystemItem fileSystemItem)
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

            // Both checks are needed because this item is a folder; a folder path fails
            // File.Exists.
            if (!File.Exists(_fileSystemItem.FullPath) && !Directory.Exists(_fileSystemItem.FullPath))
            {
                return;
            }

            // shell execute /select, FullPath
            var arguments = "/select, \"" + _fileSystemItem.FullPath + "\"";
            // The quoted path stays one argument to /select even when it contains spaces.
            Process.Start("explorer.exe", arguments);
        }
    }
}
