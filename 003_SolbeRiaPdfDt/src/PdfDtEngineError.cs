using System;

namespace SolbeRia.PdfDt
{
    public class PdfDtEngineError
    {
        public static class PdfDtErrorCode
        {
            //
            // Common Error codes (lib numbers are 0-90).
            //
            public const int cPDFDT_Error_OK = 0;                                               //   Error code
            public const int cPDFDT_Error_Invalid_Parameter = -10;                              //   Error code
            public const int cPDFDT_Error_Read_File = -20;                                      //   Error code
            public const int cPDFDT_Error_Write_File = -21;                                     //   Error code
            public const int cPDFDT_Error_Unsupported_Filetype = -22;                           //   Error code
            public const int cPDFDT_Error_Unsupported_Image = -23;                             //   Error code
            public const int cPDFDT_Error_Ocr = -24;                                            //   Error code
            public const int cPDFDT_Error_Fatal = -500;                                         //   Fatal error code (see log file).

            //
            // PdfLib
            //
            /// <summary> Error code from the PdfLib </summary>
            public const int cPDFDT_Error_PdfLibInvalidIcc = -18;   // = icc_no_profile
            /// <summary> Error code from the PdfLib </summary>
            public const int cPDFDT_Error_PdfLibFailureRecode = -310;
            /// <summary> Error code from the PdfLib </summary>
            public const int cPDFDT_Error_PdfLibInvalidPdfAPropertyValue = -331;
            /// <summary> Error code from the PdfLib </summary>
            public const int cPDFDT_Error_PdfLibInvalidXmp = -334;
            /// <summary> Error code from the PdfLib </summary>
            public const int cPDFDT_Error_PdfLibInvalidRdf = -338;

            //
            // ImageLib
            //
            public const int cPDFDT_Error_ImageLibUnsupportedFiletype = -20;
            public const int cPDFDT_Error_ImageLibUnsupportedCompression = -52;
            public const int cPDFDT_Error_ImageLibUnsupportedNonInterleaved = -53;
            public const int cPDFDT_Error_ImageLibUnsupportedTiling = -54;
            public const int cPDFDT_Error_ImageLibUnsupportedColorspace = -55;
            public const int cPDFDT_Error_ImageLibUnsupportedSpp = -56;
            public const int cPDFDT_Error_ImageLibUnsupportedBps = -57;

            //
            // PdfDt extra
            //
            public const int cPDFDT_Error_FileNameSyntax = -2222;               //   Syntax error of the output filename passed in Compress or in CheckFiles (shm instance).
            public const int cPDFDT_Error_FileNameInInputList = -2223;          //   Output file is identical with a input file.
        }

        public const int ErrorFlagImageLib  = unchecked((int) 0x00020000);  // combine this one with "0x000E0000" in order to detect ImageLib errors.
        public const int ErrorFlagPdfLib    = unchecked((int) 0x00040000);  // combine this one with "0x000E0000" in order to detect PdfLib errors.
        public const int ErrorFlagOcr       = unchecked((int) 0x00080000);  // combine this one with "0x000E0000" in order to detect Ocr errors.

        public int RawErrorCode { get; private set; }

        public int ErrorCode
        {
            get
            {
                return RawErrorCode | unchecked((int) 0x000E0000);
            }
        }

        public bool IsPdfDtEngineError
        {
            get
            {
                return (RawErrorCode & unchecked((int) 0x000E0000)) == unchecked((int) 0x000E0000);
            }
        }

        // for detailled error analysis
        public bool IsImageLibError
        {
            get
            {
                return (RawErrorCode & ErrorFlagImageLib) == 0;
            }
        }

        // for detailled error analysis
        public bool IsPdfLibError
        {
            get
            {
                return (RawErrorCode & ErrorFlagPdfLib) == 0;
            }
        }

        // for detailled error analysis
        public bool IsOcrError
        {
            get
            {
                return (RawErrorCode & ErrorFlagOcr) == 0;
            }
        }

        public string GetLibSource()
        {
            if (IsImageLibError)
                return "ImageLib";
            if (IsPdfLibError)
                return "PdfLib";
            if (IsOcrError)
                return "OcrLib";
            return "unknown lib";
        }

        internal PdfDtEngineError(int errorCode)
        {
            RawErrorCode = errorCode;
        }
    }

    public class PdfDtEngineException : Exception
    {
        internal PdfDtEngineException(int errorCode)
        {
            Error = new PdfDtEngineError(errorCode);
        }

        public PdfDtEngineError Error { get; private set; }
    }
}
