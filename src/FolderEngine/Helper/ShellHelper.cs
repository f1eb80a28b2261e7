using System;
using System.Runtime.InteropServices;

namespace FolderEngine.Helper
{
    public static class ShellHelper
    {
        /// <summary>
        /// FILE_ATTRIBUTE_NORMAL with SHGFI_USEFILEATTRIBUTES makes the shell treat the path as an
        /// ordinary file that need not exist.
        /// </summary>
        private const uint FILE_ATTRIBUTE_NORMAL = 0x80;
        private const uint SHGFI_USEFILEATTRIBUTES = 0x10;
        private const uint SHGFI_TYPENAME = 0x400;

        /// <summary>
        /// The layout must match the native SHFILEINFOW. The sizes 260 (MAX_PATH) and 80 are its
        /// fixed buffers, and Unicode selects the wide function.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        /// <summary>
        /// The type name Explorer shows for the path, e.g. "Text Document"; it goes by the extension
        /// alone, so the file is not opened.
        /// </summary>
        public static string GetDescription(string path)
        {
            var info = new SHFILEINFO();
            // The cbFileInfo argument tells the shell how large the struct is, so it must be the
            // marshalled size.
            SHGetFileInfo(path, FILE_ATTRIBUTE_NORMAL, ref info, (uint)Marshal.SizeOf(info), SHGFI_TYPENAME | SHGFI_USEFILEATTRIBUTES);
            return info.szTypeName;
        }
    }
}
