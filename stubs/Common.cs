// Stand-in for the Windows shell, which is not on these machines: type names are worked out from
// the file (folder or extension), every icon is a blank image, and the context menu is a plain
// menu that lists the paths it was handed.
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VelreVel
{
    public static class Common
    {
        public enum CSIDL { CSIDL_DRIVES = 0x11 }

        public interface IContextMenu3 { }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        public static Image ImageFromPath(string path)
        {
            return new Bitmap(16, 16);
        }

        /// <summary>
        /// Fills the type name only: "Folder", "TXT File" for a.txt, "File" with no extension.
        /// </summary>
        public static IntPtr SHGetFileInfo(string path, uint fileAttributes, out SHFILEINFO info, int size, uint flags)
        {
            info = new SHFILEINFO();
            string extension = Path.GetExtension(path).TrimStart('.').ToUpper();
            info.szTypeName = Directory.Exists(path) ? "Folder" : (extension + " File").Trim();
            return IntPtr.Zero;
        }

        public static bool DestroyIcon(IntPtr icon)
        {
            return true;
        }

        public static IntPtr GetSpecialFolderPIDL(CSIDL folder)
        {
            return IntPtr.Zero;
        }

        public static void ShowContextMenu(IntPtr handle, string[] paths, Point pos, ref IContextMenu3 menu)
        {
            ContextMenuStrip strip = new ContextMenuStrip();
            foreach (string path in paths)
            {
                strip.Items.Add(path);
            }
            strip.Show(pos);
        }

        public static void ShowContextMenu(IntPtr handle, string path, Point pos, ref IContextMenu3 menu)
        {
            ShowContextMenu(handle, new string[] { path }, pos, ref menu);
        }

        public static void ShowContextMenu(IntPtr handle, IntPtr pidl, Point pos, ref IContextMenu3 menu)
        {
            ShowContextMenu(handle, new string[] { SystemInformation.ComputerName }, pos, ref menu);
        }
    }
}
