using System;
using System.Collections.Generic;
using System.IO;

namespace SolbeRia.PdfDt
{
    /// <summary>
    /// This is the engine that is used when a sample or trial version, starts. By implementing a default engine,
    /// the user does not need to implement such and is able to test the application right out of the box by
    /// simulating a compression process.
    /// </summary>
    internal class PdfDtDefaultEngine : IPdfDtEngine
    {
        bool _bOK = true;

        #region "public members"

        /// <summary>
        /// Constructor
        /// </summary>
        public PdfDtDefaultEngine()
        {
            // initialize properties with default constants
            Quality          = 10;
            Profile          = EngineEnums.Profiles.Standard;
            Compatibility    = EngineEnums.Compats.PDF_A;
            OCR              = EngineEnums.OCRLanguages.German;
            MaskCodec        = 0;
            FastWebView      = 1;
            DefaultResolution = 300;
        }

        /// <summary>
        /// Start the conversion. (Here simulation for demonstration).
        /// </summary>
        /// <param name="startParameter"></param>
        /// <returns></returns>
        public bool StartConversion(int startParameter)
        {
            _bOK = true;
            if (this.PDFGeneralProgress == null || this.PDFFileProgress == null || FileNames == null || FileNames.Count == 0)
            {
                _bOK = false;
            }
            else
            {
                int nTotalSteps         = this.FileNames.Count;
                int nStep               = 1;
                int nFileIndex            = 0;
                long compressedSize       = 0;
                int errorCode           = 0;
                int totalSteps          = 50;

                long totalInput = 0;
                long totalOutput = 0;
                Random random = new Random();                

                string outfilename = TargetFilename + ".txt";
                StreamWriter sw = new StreamWriter(outfilename);

                try
                {
                    foreach (string lpszFilename in this.FileNames)
                    {
                        FileInfo fileInfo = new FileInfo(lpszFilename);
                        long currentFileSize = fileInfo.Length;

                        sw.WriteLine(lpszFilename);

                        for (int i = 0; i < totalSteps; i++)
                        {
                            this.PDFFileProgress(nFileIndex, i, totalSteps, EngineEnums.PdfDtProcessingStep.Other);
                        }

                        //
                        // Simulate the compression result.
                        //
                        int tempResult = random.Next(1, 100);

                        if (tempResult <= 0 || tempResult > 100)
                        {
                            tempResult = 50;
                        }

                        if (tempResult < 40)
                        {
                            tempResult = 5;
                        }

                        compressedSize = (long)((double)currentFileSize / 100) * tempResult;

                        totalInput += currentFileSize;
                        totalOutput += compressedSize;

                        this.PDFFileProgressCompletion(nFileIndex, errorCode);

                        this.PDFGeneralProgress(nStep++, nTotalSteps, EngineEnums.PdfDtProcessingStep.Other);
                        nFileIndex++;
                    }
                }
                finally
                {
                    sw.Close();
                }

                CompressionResult = totalInput > 0 ? (int) (totalOutput * 100 / totalInput) : 0;
                InputSize         = (int) totalInput;
                OutputSize        = (int) totalOutput;
            }

            return _bOK;
        }

        /// <summary>
        /// Retrieve the last error.
        /// </summary>
        /// <returns></returns>
        public PdfDtEngineError GetLastError()
        {
            return new PdfDtEngineError(PdfDtEngineError.PdfDtErrorCode.cPDFDT_Error_Read_File);
        }

        public List<String> FileNames { get; set; }

        public String TargetFilename { get; set; }

        public int GetPageCount(string fileName)
        {
            return 5; // Always deliver 5 as page count (even for an invalid file name).
        }

        public PdfDtGeneralProgress PDFGeneralProgress { get; set; }

        public PdfDtFileProgress PDFFileProgress { get; set; }

        public PdfDtFileProgressCompletion PDFFileProgressCompletion { get; set; }

        public GxCryptLogger GxCryptLogger { get; set; }

        public EngineEnums.CheckPasswordResult CheckPassword(string password)
        {
            return EngineEnums.CheckPasswordResult.Ok;
        }

        /// <summary>
        /// Getter properties for simulated statistics.
        /// </summary>
        public int CompressionResult { get; set; }
        public int InputSize { get; set; }
        public int OutputSize { get; set; }
        
        /// <summary>
        /// Simplified compression options that should be enough for the trial/test version as well.
        /// </summary>
        public int      Quality { get; set; }
        /// <summary>
        /// Standard.
        /// </summary>
        public EngineEnums.Profiles Profile { get; set; }
        /// <summary>
        /// OCR language if any.
        /// </summary>
        public EngineEnums.OCRLanguages OCR { get; set; }
        /// <summary>
        /// PDF/A is default.
        /// </summary>
        public EngineEnums.Compats Compatibility { get; set; }
        /// <summary>
        /// MaskCodec, FastWebView and DefaultResolution is set to typical default values.
        /// </summary>
        public int      MaskCodec { get; set; }
        public int      FastWebView { get; set; }
        public int      DefaultResolution { get; set; }

        public EngineEnums.PdfDtLicenseStatus LicenseStatus
        {
			get { return EngineEnums.PdfDtLicenseStatus.cPDFDT_License_Not_Licensed; }
		}
		
		public EngineEnums.PdfDtLicenseStatus SetLicense(uint key1, uint key2) 
		{
			return EngineEnums.PdfDtLicenseStatus.cPDFDT_License_Error;
		}

        #endregion "public members"
    }
}
