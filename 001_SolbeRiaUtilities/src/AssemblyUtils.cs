using System.Reflection;
using System.Diagnostics;
using System.Windows.Forms;

namespace SolbeRia.Utilities
{
    /// <summary>
    /// This class is for general .NET assembly routines.
    /// </summary>
    public static class AssemblyUtils
    {
        #region Implementation: "Static methods"

        /// <summary>
        /// This utility method provides a quick and easy way to retrieve the 
        /// Win32 file version of an application, instead of the AssemblyVersion.
        /// </summary>
        /// <returns>A version string in the format "a.b.c.d" where a, b, c, and d are digits.</returns>
        public static string GetAssemblyFileVersion(Assembly assembly)
        {
            if (assembly != null)
            {
                try
                {
                    FileVersionInfo version = FileVersionInfo.GetVersionInfo(assembly.Location);
                    return version.FileVersion;
                }
                catch // if file is not found or has null version string
                {
                    // Do nothing
                }
            }
            return "(unknown)";
        }

        /// <summary>
        /// Similar to GetAssemblyFileVersion(), but retrieves the Win32 file version
        /// for the current process.
        /// </summary>
        public static string GetEntryAssemblyFileVersion()
        {
            return GetAssemblyFileVersion(Assembly.GetEntryAssembly());
        }

        #endregion
    }
}
