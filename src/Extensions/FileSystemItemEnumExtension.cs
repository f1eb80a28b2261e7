/*
 * Walks a FileSystemItem tree depth-first and lazily with an explicit stack, yielding each item
 * before its descendants; siblings come out in reverse of their Children order.
 */
using System.Collections.Generic;
using FolderEngine;

namespace FolderVisualizer.Extensions
{
    public static class FileSystemItemEnumExtension
    {
        public static IEnumerable<FileSystemItem> Traverse(this FileSystemItem root)
        {
            var stack = new Stack<FileSystemItem>();
            stack.Push(root);
            while (stack.Count > 0)
            {
                var current = stack.Pop();
                yield return current;
                foreach (var child in current.Children)
                {
                    stack.Push(child);
                }
            }
        }
    }
}
