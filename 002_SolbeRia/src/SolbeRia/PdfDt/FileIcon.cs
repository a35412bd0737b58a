/*
 * The shell's icon for a file extension, through shell32's SHGetFileInfo.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace SolbeRia.PdfDt
{
    /// <summary>
    /// Looks up the icon the shell shows for a file extension and returns it as a managed Icon. The
    /// native call fills an SHFILEINFO; the icon handle it hands back is copied into an Icon and
    /// then destroyed.
    /// </summary>
    public class FileIcon
    {
        /// <summary>
        /// The value of each member is ORed into the lookup flags, so Small adds a bit and Large
        /// adds none.
        /// </summary>
        public enum SystemIconSize
        {
            Large = 0x0,
            Small = 0x1
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            /// <summary>
            /// The fixed-length string buffers make the struct the size that Marshal.SizeOf passes
            /// to the native call.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        private const uint SHGFI_ICON = 0x100;
        /// <summary>
        /// With this flag the shell goes by the attributes and the name passed, so an extension
        /// alone is enough and no file has to exist.
        /// </summary>
        private const uint SHGFI_USEFILEATTRIBUTES = 0x10;
        private const uint FILE_ATTRIBUTE_NORMAL = 0x80;

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// Returns the icon registered for an extension such as ".pdf", or null when there is none.
        /// </summary>
        public static Icon IconFromExtension(string extension, SystemIconSize size)
        {
            SHFILEINFO info = new SHFILEINFO();
            IntPtr found = SHGetFileInfo(extension, FILE_ATTRIBUTE_NORMAL, ref info, (uint)Marshal.SizeOf(info),
                SHGFI_ICON | SHGFI_USEFILEATTRIBUTES | (uint)size);
            if (found == IntPtr.Zero || info.hIcon == IntPtr.Zero)
            {
                return null;
            }
            // Icon.FromHandle does not own the handle, so a clone is kept and the native icon is
            // freed.
            Icon icon = (Icon)Icon.FromHandle(info.hIcon).Clone();
            DestroyIcon(info.hIcon);
            return icon;
        }
    }
}
