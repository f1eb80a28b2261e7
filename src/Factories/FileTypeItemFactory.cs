/*
 * Builds the FileTypeItem for one file type from a list of scanned items. It keeps the items of
 * that type, attaches the localized label and lets the item compute its share of parentSize.
 */
using System.Collections.Generic;
using System.Linq;
using FolderEngine;
using FolderVisualizer.Models;

namespace FolderVisualizer.Factories
{
    public class FileTypeItemFactory
    {
        public static FileTypeItem GetFileTypeItem(List<FileSystemItemWithInfoIcon> fileSystemItems, FileTypes fileType, ulong parentSize)
        {
            // An empty input gets an item with parent size 0 and no name, so its percentage stays
            // 0.
            if(fileSystemItems.Count == 0)
                return new FileTypeItem();
            var itemsByFileType = fileSystemItems.Where(p => p.FileSystemItem.FileType == fileType);
            var searchResult = itemsByFileType.ToList();
            string fileTypeName = "";
            // A type with no case here keeps an empty name.
            switch (fileType)
            {
                case FileTypes.Audio:
                    fileTypeName = Language.Instance.FileTypesAudio;
                    break;
                case FileTypes.Compressed:
                    fileTypeName = Language.Instance.FileTypesCompressed;
                    break;
                case FileTypes.Document:
                    fileTypeName = Language.Instance.FileTypesDocuments;
                    break;
                case FileTypes.Picture :
                    fileTypeName = Language.Instance.FileTypesPictures;
                    break;
                case FileTypes.Other:
                    fileTypeName = Language.Instance.FileTypesOther;
                    break;
                case FileTypes.Video:
                    fileTypeName = Language.Instance.FileTypesVideo;
                    break;
            }
            
            var result = new FileTypeItem(parentSize)
                             {
                FileType = fileType  
            };
            // With no match, the result keeps its empty list, no name and a percentage of 0; this
            // Any re-runs the filter, while searchResult already holds the matches.
            if (!itemsByFileType.Any())
                return result;
            // Assigning the list triggers the percentage calculation against parentSize, so the
            // name set after it does not affect the result.
            result.FileSystemItems = searchResult;
            result.FileTypeName = fileTypeName;
            return result;
        }
    }
}
