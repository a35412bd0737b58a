using System;

namespace SolbeRia.PdfDt
{
    /// <summary>
    /// Conversion functions from int <=> ENUM
    /// </summary>
    /// <remarks>
    /// Because several (WIN32) instances share the common data, the order of these enums can not be 
    /// changed anymore!
    /// </remarks>
    public class EngineEnums
    {
        #region interface members
        public static int Enum2Int(System.Enum e)
        {
            return Convert.ToInt32(e);
        }

        public static Profiles Int2Profiles(int i)
        {
            return (Profiles)i;
        }

        public static OCRLanguages Int2OCRLanguages(int i)
        {
            return (OCRLanguages)i;
        }

        public static Compats Int2Compats(int i)
        {
            return (Compats)i;
        }
        #endregion interface members

        #region "public enums"
        /// <summary>
        /// Supported compression profiles
        /// </summary>
        /// <remarks>
        /// The order of the enums can not be changed, because it must match the
        /// shared memory instance enums! NEVER!
        /// </remarks>
        public enum Profiles
        {
            Standard,
            Photo,
            BW
        }

        /// <summary>
        /// Supported OCR engines.
        /// </summary>
        /// <remarks>
        /// The order of the enums can not be changed, because it must match the
        /// shared memory instance enums! NEVER!
        /// </remarks>
        public enum OCRLanguages
        {
            None,
            German,
            GermanNewSpelling,
            English,
            Spanish,
            Portuguese,
            PortugueseBrazilian,
            French,
            Not_a_Language = 9999
        }

        /// <summary>
        /// Compatibility options for conversion.
        /// </summary>
        /// <remarks>
        /// The order of the enums can not be changed, because it must match the
        /// shared memory instance enums! NEVER!
        /// </remarks>
        public enum Compats
        {
            PDF,
            PDF_A        // default
        }

        /// <summary>
        /// Engine states
        /// </summary>
        public enum PdfDtLicenseStatus
        {
            /// <summary>
            /// Unknown
            /// </summary>
            cPDFDT_License_Unknown = 0,
            /// <summary>
            /// Valid license
            /// </summary>
            cPDFDT_License_Licensed = 1,
            /// <summary>
            /// No license or invalid one
            /// </summary>
            cPDFDT_License_Not_Licensed = 2,
            /// <summary>
            /// Isn't _WIN32!
            /// </summary>
            cPDFDT_License_Error = 3
        }

        /// <summary>
        /// The result of the password checker.
        /// </summary>
        /// <remarks>
        /// The order of the enums can not be changed, because it must match the
        /// shared memory instance enums! NEVER!
        /// </remarks>
        public enum CheckPasswordResult
        {
            Ok = 0,
            ConditionFailed = 1,
            ProgramError = 2
        }

        /// <summary>
        /// This are the constants to be passed in PDFFileProgress.
        /// </summary>
        public enum PdfDtProcessingStep : uint
        {
            Other = 0,
            Read = 1,
            Compress = 2,
            OCR = 3,
            Write = 4
        }
        #endregion "public enums"
    }
}
