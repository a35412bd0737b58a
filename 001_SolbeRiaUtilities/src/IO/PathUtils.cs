using System;
using System.IO;
using System.Text;

using SolbeRia.Utilities.Win32;

namespace SolbeRia.Utilities.IO
{
    /// <summary>
    /// Supplies extended path processing utilities.
    /// </summary>
    public abstract class PathUtils
    {
        // File attributes
        public static readonly uint FILE_ATTRIBUTE_DIRECTORY = 0x10;
        public static readonly uint FILE_ATTRIBUTE_NORMAL = 0x80;

        // Max path for old OSes
        public static readonly int MAX_PATH = 260;

        public static string Canonicalize(string path)
        {
            // Normalize path
            StringBuilder builder = new StringBuilder(PathUtils.MAX_PATH);
            if (!Shlwapi.PathCanonicalize(builder, path))
            {
                throw new ArgumentException(string.Format("Invalid path passed to PathCanonicalize: {0}", path));
            }
            return builder.ToString();
        }

        /// <summary>
        /// Computes a relative path from path FROM to path TO.
        /// Both path should be provided as absolute; relative paths will not be computed.
        /// </summary>
        /// <param name="fromPath">Path from which to compute a relative path.</param>
        /// <param name="toPath">Path to which to compute a relative path.</param>
        /// <returns>A relative path from FROM to TO.</returns>
        public static string ComputeRelativePath( string fromPath, string toPath )
        {
            if ((string.IsNullOrEmpty(fromPath)) && (string.IsNullOrEmpty(toPath)))
            {
                return string.Empty;
            }

            // Normalize both paths - shlwapi expects normalized paths
            fromPath = Canonicalize(fromPath);
            toPath = Canonicalize(toPath);

            // Only computes relative paths
            if (!System.IO.Path.IsPathRooted(toPath))
            {
                return toPath;
            }

            StringBuilder builder = new StringBuilder(MAX_PATH);
            if (!Shlwapi.PathRelativePathTo(builder, fromPath, FILE_ATTRIBUTE_DIRECTORY, toPath, FILE_ATTRIBUTE_DIRECTORY))
            {
                return string.Empty;
            }

            if (builder.Length == 0)
            {
                // No relative path available
                return string.Empty;
            }

            return builder.ToString();
        }

        /// <summary>
        /// Computes an absolute path for the combination of absolute path and relative path.
        /// It should be noted the function is intended to process file (url) paths, not directory paths.
        /// For instance, the following call would return an empty path:
        ///     "d:\images\2005", "..\2004\image.jpg" :
        ///             while the folloging call will provide proper values:
        ///             "d:\images\2005\", "..\2004\image.jpg"
        ///             "d:\images\2005\image.jpg", "..\2004\image.jpg"
        ///     
        /// </summary>
        /// <param name="absolutePath">Absolute path to combine with.</param>
        /// <param name="relativePath">Relative path to combine with.</param>
        public static string CombinePaths( string absolutePath, string relativePath )
        {
            // First, perform a few checks...
            // Ensure base path is absolute, and relative path actually is a relative path
            if( !Path.IsPathRooted( absolutePath ) )
            {
                return string.Empty;
            }
            if( ( ( string.IsNullOrEmpty( relativePath ) ) || ( Path.IsPathRooted( relativePath ) ) ) )
            {
                return string.Empty;
            }

            // Declare a variable for return path
            string returnValue = string.Empty;

            // Declare a string buffer for return path
            StringBuilder path = new StringBuilder( MAX_PATH + 16 );
            // Specify the buffer length
            uint bufferLength = (uint)( path.Capacity - 1 );
            uint internetCombineFlags = Shlwapi.URL_UNESCAPE;

            // Percent encoding need to be preserved in the output.
            // Since shlwapi UrlCombine will unescape the strings. Escape the characters before sending.
            absolutePath = absolutePath.Replace('%','|');
            relativePath = relativePath.Replace('%', '|');
            
            try
            {
                int retVal = Shlwapi.UrlCombine( absolutePath, relativePath, path, ref bufferLength, internetCombineFlags );
                if( retVal == Shlwapi.S_OK )
                {
                    returnValue = path.ToString();
                    if( returnValue.StartsWith( "file:" ) )
                    {
                        returnValue = returnValue.Substring( 5 );
                    }

                    returnValue = returnValue.TrimStart( new char[] { '/' } );
                    returnValue = returnValue.Replace( '/', '\\' );
                    returnValue = returnValue.Replace('|','%');
                }
            }
            catch
            {
                // Substitute for running away scared
                returnValue = string.Empty;
            }

            return returnValue;
        }

    }
}
