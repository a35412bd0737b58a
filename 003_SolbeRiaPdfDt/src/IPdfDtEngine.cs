/*
 * Declares the engine contract that PdfDtFactory hands out. A caller sets FileNames,
 * TargetFilename, the progress delegates and the options, calls StartConversion, then reads
 * CompressionResult, InputSize and OutputSize.
 */
using System;
using System.Collections.Generic;

namespace SolbeRia.PdfDt
{
    public interface IPdfDtEngine
    {
        #region public members
        EngineEnums.CheckPasswordResult CheckPassword(string password);
        /// <summary>
        /// In the default engine, returns false without work when FileNames is null or empty or
        /// either progress delegate is unset.
        /// </summary>
        bool StartConversion(int startParameter);
        PdfDtEngineError GetLastError();
        List<String> FileNames { get; set; }

        String TargetFilename { get; set; }

        int GetPageCount(string fileName);

        PdfDtGeneralProgress PDFGeneralProgress { get; set; }

        PdfDtFileProgress PDFFileProgress { get; set; }

        PdfDtFileProgressCompletion PDFFileProgressCompletion { get; set; }

        GxCryptLogger GxCryptLogger { get; set; }

        /// <summary>
        /// Output size as a percent of input; 40 output bytes from 200 input gives 20.
        /// </summary>
        int CompressionResult { get; set; }

        int InputSize { get; set; }

        int OutputSize { get; set; }

        int Quality { get; set; }

        EngineEnums.Profiles Profile { get; set; }

        EngineEnums.Compats Compatibility { get; set; }

        EngineEnums.OCRLanguages OCR { get; set; }

        int MaskCodec { get; set; }

        int FastWebView { get; set; }

        int DefaultResolution { get; set; }
        
		EngineEnums.PdfDtLicenseStatus LicenseStatus { get; }
		
		EngineEnums.PdfDtLicenseStatus SetLicense(UInt32 key1, UInt32 key2);

        #endregion "public members"
    }
}
