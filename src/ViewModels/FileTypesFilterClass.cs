/*
 * Pairs a FileTypes value with a description string.
 */
using FolderEngine;

namespace FolderVisualizer.ViewModels
{
    public class FileTypesFilterClass
    {
        public FileTypes FileTypesFilter { get; set; }
        public string Description { get; set; }
    }
}
