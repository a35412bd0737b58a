using System;
using System.Runtime.InteropServices;

namespace SolbeRia.PdfDt
{
    /// <summary>
    /// Imports the methods from PdfDtEngine.dll for PdfDtEngine and uses its own enums.
    ///
    /// Also handles all conversions of structs, so you needn't care about them.
    /// </summary>
    /// <remarks>
    /// Not needed when using the default engine only.
    /// </remarks>
    static internal class PdfDtEngineLib
    {
        #region public members

        [DllImport("PdfDtEngine.dll", EntryPoint = "PDFDT_GetVersion", CharSet = CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
        public static extern int GetVersion(out UInt32 major, out UInt32 minor);

        [DllImport("PdfDtEngine.dll", EntryPoint = "PDFDT_CheckFile", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CheckFile(string filename, out UInt32 pages);

        [DllImport("PdfDtEngine.dll", EntryPoint = "PDFDT_CheckFiles", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CheckFiles(
                                    string[]    filenames,
                                    UInt32[]    pages,
                                    Int32[]     errors, 
                                  UInt32        count);
        
        [DllImport("PdfDtEngine.dll", EntryPoint = "PDFDT_CompressFiles", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CompressFiles(
            string[]            inputFiles, 
            UInt32              count,
            string              outputFile, 
            ref PdfDtCompressionOptions options, 
            MulticastDelegate   pDFGeneralProgress, 
            MulticastDelegate   pDFFileProgress, 
            MulticastDelegate   pDFFileProgressCompletion);

        [DllImport("PdfDtEngine.dll", EntryPoint = "PDFDT_CheckEncryptedPassword", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CheckEncryptedPassword(
            string              password,
            MulticastDelegate   gxCryptLogger);

        /// <summary>
        /// This function returns an indicator of the license state.
        ///
        /// A valid license enables full functionality (no restrictions like demo mode).
        /// </summary>
        /// <returns>license state:
        ///     cPDFDT_License_Unknown              = 0,
        ///     cPDFDT_License_Licensed             = 1,
        ///     cPDFDT_License_Not_Licensed         = 2,
        ///     cPDFDT_License_Error                = 3     // Isn't _WIN32 (IsMac, IsLinux)
        ///     </returns>
        [DllImport("PdfDtEngine.dll", EntryPoint = "PDFDT_GetLicenseStatus", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetLicenseStatus();

        /// <summary>
        /// This function sets the license keys (to enable PdfDtEngine!)
        ///
        /// Your personal license keys consists of two UInt32s.
        /// </summary>
        /// <param name="key1">license key 1</param>
        /// <param name="key2">license key 2</param>
        /// <returns>license state</returns>
        /// <see cref="GetLicenseStatus"/>
        [DllImport("PdfDtEngine.dll", EntryPoint = "PDFDT_SetLicense", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetLicense(UInt32 key1, UInt32 key2);

        #endregion public members

        #region PdfDtEngine's basic types and structs (for internal use only)
        public struct PdfDtCompressionOptions
        {
            public UInt32 quality;
            public PdfDtProfile     profile;
            public PdfDtCompatibility compatibility;
            public UInt32         ocr;
            public PdfDtOcrLanguage ocrLanguage;

            public PdfDtCompressionOptions(
                UInt32 quality,
                PdfDtProfile  profile,
                PdfDtCompatibility compatibility,
                bool         ocr,
                PdfDtOcrLanguage ocrLanguage)
            {
                this.quality = quality;
                this.profile = profile;
                this.compatibility = compatibility;
                this.ocr = ocr ? (UInt32) 1 : (UInt32) 0;
                this.ocrLanguage = ocrLanguage;
            }

        }

        public enum PdfDtProfile
        {
            Standard = 0,
            Photo = 1,
            BlackAndWhite = 2
        }

        public enum PdfDtCompatibility
        {
            Pdf16 = 10,
            PdfA2u = 20
        }
        
        public enum PdfDtOcrLanguage : uint
        {
            Undefined = 0xffffffff,
            English = 0,
            French = 1,
            German = 2,
            GermanNewSpelling = 3,
            GermanAll = 4,
            Spanish = 5,
            Portuguese = 6,
            PortugueseBrazilian = 7,
            PortugueseAll = 8
        }
        #endregion PdfDtEngine's basic types and structs (for internal use only)

        #region private methods

        /*
         * Error handling, internal use only!
         * 
         */
        public static void HandleError(int pdfDtEngineErrorCode)
        {
            if (pdfDtEngineErrorCode < 0)
            {
                throw new PdfDtEngineException(pdfDtEngineErrorCode);
            }
        }

        #endregion private methods
    }
}
