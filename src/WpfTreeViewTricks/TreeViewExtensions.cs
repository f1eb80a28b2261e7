/*
 * Extension overloads that select a TreeView node from a path or from a sequence of keys. The
 * string forms split the path on a separator, by default the platform directory separator, and
 * match each level by the item's ToString text. Every form ends in the generic overload. That
 * overload gives UIUtility.SetSelectedItem callbacks that expand the intermediate TreeViewItems
 * and select and scroll to the final one.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.IO;

namespace WpfTreeViewTricks
{
    static public class TreeViewExtensions
    {
        #region SetSelectedItem

        static public void SetSelectedItem(this TreeView treeView, string path)
        {
            SetSelectedItem(treeView, path, item => item.ToString());
        }
        static public void SetSelectedItem(this TreeView treeView, string path, Func<object, string> convertMethod)
        {
            SetSelectedItem(treeView, path, convertMethod, Path.DirectorySeparatorChar);
        }

        static public void SetSelectedItem(this TreeView treeView, string path, char separatorChar)
        {
            SetSelectedItem(treeView, path, item => item.ToString(), separatorChar);
        }
        static public void SetSelectedItem(this TreeView treeView, string path, Func<object, string> convertMethod, char separatorChar)
        {
            // RemoveEmptyEntries drops doubled and trailing separators, so C:\Users\\Bob\ becomes
            // C:, Users, Bob.
            var absoluteInfo = path.Split(new char[] { separatorChar }, StringSplitOptions.RemoveEmptyEntries);
            // String == compares text, so matching is case-sensitive.
            treeView.SetSelectedItem<string>(absoluteInfo, (x, y) => x == y, convertMethod);
        }
       
        static public void SetSelectedItem<T>(this TreeView treeView, IEnumerable<T> items)
            where T : class
        {
            // With T constrained to class, == here is reference equality, because operators in
            // generic code are not resolved per actual type.
            SetSelectedItem(treeView, items, (x, y) => x == y);
        }
        static public void SetSelectedItem<T>(
            this TreeView treeView,
            IEnumerable<T> items,
            Func<T, T, bool> compareMethod)
        {
            SetSelectedItem(
                treeView,
                items,
                compareMethod,
                null);
        }
        static public void SetSelectedItem<T>(
            this TreeView treeView,
            IEnumerable<T> items,
            Func<T, T, bool> compareMethod,
            Func<object, T> convertMethod)
        {
            JalviNia.UIUtility.SetSelectedItem(treeView, new JalviNia.SetSelectedInfo<T>
            {
                Items = items,
                CompareMethod = compareMethod,
                ConvertMethod = convertMethod,
                OnSelected = (container, info) =>
                {
                    // These casts assume the containers are TreeViewItems, which a TreeView
                    // generates.
                    var item = (TreeViewItem)container;
                    item.IsSelected = true;
                    item.BringIntoView();
                },
                OnNeedMoreItems = (container, info) =>
                {
                    var item = (TreeViewItem)container;
                    item.IsExpanded = true;
                },
            });
        }
        #endregion
    }
}
