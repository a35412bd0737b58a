/*
 * Lets a caller configure a compression run in PdfDtEngineLib and read its outcome afterwards. A
 * caller sets FileNames, TargetFilename, the progress delegates and the quality, profile,
 * compatibility and OCR options, then calls StartConversion. StartConversion maps those enums to
 * the library's own types, sums the input sizes, hands the list to CompressFiles and works out a
 * size ratio. The raw library code from the last CheckPassword or StartConversion is held in
 * _errorCode and read back through GetLastError. Page counts and license status go straight to the
 * library, and no state is kept for them here.
 */
namespace SolbeRia.PdfDt
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;

    /// <summary>
    /// Defines engine for the compression, decompression as well as other transformations
    /// of Pdf files.
    /// </summary>
    internal class PdfDtEngine : IPdfDtEngine
    {
        #region Constructors

        /// <summary>
        /// Instantiates a new lineral engine object.
        /// </summary>
        public PdfDtEngine()
        {
            // Defaults for a new engine are quality 10, the standard profile, PDF/A output and
            // German text recognition. Change them before StartConversion, which reads them only
            // when it runs.
            this.Quality = 10;
            
            this.Profile = EngineEnums.Profiles.Standard;
            this.Compatibility = EngineEnums.Compats.PDF_A;
            // Assigned through the OCR setter, which stores German unchanged because only
            // Not_a_Language is remapped there.
            this.OCR = EngineEnums.OCRLanguages.German;
            
            this.MaskCodec = 0; // "1 or 0";
            this.FastWebView = 1;
            this.DefaultResolution = 300;
        }
        #endregion
        #region Interface Members
        public EngineEnums.CheckPasswordResult CheckPassword(string password)
        {
            EngineEnums.CheckPasswordResult bRet = EngineEnums.CheckPasswordResult.Ok;

            log.Debug("PdfDtEngine.CheckPassword():");

            // The logger is read from the property and handed to the library call, so it is
            // whatever the caller set; the constructor never assigns it.
            GxCryptLogger gxL = GxCryptLogger;

            //0: OK
            //-500: GXPSCRYPT_CONDITION_FAILED
            //-512: GXPSCRYPT_CRITICAL_ERROR
            int nCheckResult = PdfDtEngineLib.CheckEncryptedPassword(password, gxL);
            // The raw code is kept so GetLastError can report it, even when it matches neither
            // case below and the result stays Ok.
            this._errorCode = nCheckResult;

            if (nCheckResult == -500)
            {
                bRet = EngineEnums.CheckPasswordResult.ConditionFailed;
                log.Error("      ConditionFailed");
            }
            else if (nCheckResult == -512)
            {
                bRet = EngineEnums.CheckPasswordResult.ProgramError;
                log.Error("      ProgramError");
            }

            return bRet;
        }


        /// <summary>
        /// Entry point to any documents conversation that needs to be done for a particular
        /// document. The actual nature of the conversation will be determined by the settings
        /// of this engine along with parameters provided.
        /// </summary>
        /// <param name="startParameter">
        /// External cmd line start parameter
        /// </param>
        public bool StartConversion(int startParameter)
        {
            string msg = "";

            log.Info("StartConversion():");

            // Reset on every call so that a failure from an earlier run does not carry over into
            // this run's return value.
            this._bOK = true;

            // A null or empty list stops here before any library call, and GetLastError then
            // reports the code set below.
            if (this.FileNames == null || this.FileNames.Count == 0)
            {
                this._errorCode = -20; // E_NoFilesSelected (see deli).
                this._bOK = false;
                log.Error("+--------E R R O R------------------------+");
                log.Error("|  List of selected files is empty!!      |");
                log.Error("|     ==> no conversion possible.         |");
                log.Error("+-----------------------------------------+");

                return false;
            }

            string targetName = TargetFilename;

            // Contruct the necessary parameters.
            uint uiQuality = (uint)this.Quality;
            // These starting values are overwritten by the switches below, and each switch also
            // builds the text logged under Options.
            PdfDtEngineLib.PdfDtProfile kProfile = PdfDtEngineLib.PdfDtProfile.Standard;
            PdfDtEngineLib.PdfDtCompatibility kCompatibility = PdfDtEngineLib.PdfDtCompatibility.PdfA2u;
            bool bDoOcr = false;
            PdfDtEngineLib.PdfDtOcrLanguage kOcrLanguage = PdfDtEngineLib.PdfDtOcrLanguage.Undefined;
            string msgProfile = "Profile: ";
            string msgCompatibility = "Compatibility: ";
            string msgOcr = "OCR: ";

            // Any profile value not listed falls back to Standard, so the library always receives
            // one of its three profiles.
            switch (this.Profile)
            {
                case EngineEnums.Profiles.Standard:
                    kProfile = PdfDtEngineLib.PdfDtProfile.Standard;
                    msgProfile += "Standard";
                    break;

                case EngineEnums.Profiles.Photo:
                    kProfile = PdfDtEngineLib.PdfDtProfile.Photo;
                    msgProfile += "Photo";
                    break;

                case EngineEnums.Profiles.BW:
                    kProfile = PdfDtEngineLib.PdfDtProfile.BlackAndWhite;
                    msgProfile += "BlackAndWhite";
                    break;
                default:
                    kProfile = PdfDtEngineLib.PdfDtProfile.Standard;
                    msgProfile += "Standard";
                    break;

            }

            // PDF maps to the library's PDF 1.6 setting, while PDF_A and any other value map to
            // PDF/A-2u.
            switch (this.Compatibility)
            {
                case EngineEnums.Compats.PDF:
                    kCompatibility = PdfDtEngineLib.PdfDtCompatibility.Pdf16;
                    msgCompatibility += "PDF";
                    break;

                case EngineEnums.Compats.PDF_A:
                    kCompatibility = PdfDtEngineLib.PdfDtCompatibility.PdfA2u;
                    msgCompatibility += "PDF_A";
                    break;
                default:
                    kCompatibility = PdfDtEngineLib.PdfDtCompatibility.PdfA2u;
                    msgCompatibility += "PDF";
                    break;
            }

            // Text recognition is switched on for every named language. None and unlisted values
            // switch it off and use Undefined, so bDoOcr and kOcrLanguage always agree.
            switch (this.OCR)
            {
                case EngineEnums.OCRLanguages.German:
                    bDoOcr = true;
                    kOcrLanguage = PdfDtEngineLib.PdfDtOcrLanguage.German;
                    msgOcr += "German";
                    break;

                case EngineEnums.OCRLanguages.GermanNewSpelling:
                    bDoOcr = true;
                    kOcrLanguage = PdfDtEngineLib.PdfDtOcrLanguage.GermanNewSpelling;
                    msgOcr += "GermanNewSpelling";
                    break;

                case EngineEnums.OCRLanguages.None:
                    bDoOcr = false;
                    kOcrLanguage = PdfDtEngineLib.PdfDtOcrLanguage.Undefined;
                    msgOcr += "None";
                    break;

                case EngineEnums.OCRLanguages.English:
                    bDoOcr = true;
                    kOcrLanguage = PdfDtEngineLib.PdfDtOcrLanguage.English;
                    msgOcr += "English";
                    break;

                case EngineEnums.OCRLanguages.Spanish:
                    bDoOcr = true;
                    kOcrLanguage = PdfDtEngineLib.PdfDtOcrLanguage.Spanish;
                    msgOcr += "Spanish";
                    break;

                case EngineEnums.OCRLanguages.Portuguese:
                    bDoOcr = true;
                    kOcrLanguage = PdfDtEngineLib.PdfDtOcrLanguage.Portuguese;
                    msgOcr += "Portuguese";
                    break;

                case EngineEnums.OCRLanguages.PortugueseBrazilian:
                    bDoOcr = true;
                    kOcrLanguage = PdfDtEngineLib.PdfDtOcrLanguage.PortugueseBrazilian;
                    msgOcr += "PortugueseBrazil";
                    break;

                case EngineEnums.OCRLanguages.French:
                    bDoOcr = true;
                    kOcrLanguage = PdfDtEngineLib.PdfDtOcrLanguage.French;
                    msgOcr += "French";
                    break;
                default:
                    kOcrLanguage = PdfDtEngineLib.PdfDtOcrLanguage.Undefined;
                    bDoOcr = false;
                    msgOcr += "Undefined";
                    break;
            }

            log.Info("--------Options:--------------------------------");
            log.Info(msgProfile);
            log.Info(msgCompatibility);
            log.Info(msgOcr);
            log.Info("------------------------------------------------");

            // The array is sized for the whole list, but an entry is copied into it only after its
            // length has been read; only the nIndex entries copied are handed to the library.
            string[] fileNames = new string[FileNames.Count];
            PdfDtEngineLib.PdfDtCompressionOptions options = new PdfDtEngineLib.PdfDtCompressionOptions
            (
              uiQuality, kProfile, kCompatibility,
              bDoOcr, kOcrLanguage
            );

            long ulSizeFiles = 0;
            long ulSizeTarget = 0;
            int nIndex = 0;

            // Summing the lengths first gives the denominator for CompressionResult.
            // FileInfo.Length throws for a file it cannot read, and such a file is logged, left
            // out of the sum and not copied into fileNames.
            foreach (string s in FileNames)
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(s);
                try
                {
                    ulSizeFiles += fi.Length;
                }
                catch (Exception ex)
                {
                    log.Error("Exception in PdfDt.StartConversion: {0}");
                    log.Error(ex.Message);
                    continue;
                }
                fileNames[nIndex++] = s;
            }

            // The three progress delegates are passed as they were set on the properties. The
            // returned code decides success and is kept for GetLastError.
            this._errorCode = PdfDtEngineLib.CompressFiles
            (
                fileNames, (uint)nIndex,
                targetName,
                ref options,
                PDFGeneralProgress,
                PDFFileProgress,
                PDFFileProgressCompletion
            );

            if (this._errorCode != 0)
            {
                msg = "File compression failed.";
                log.Error(msg);
                this._bOK = false;
            }
            else
            {
                log.Info(">>>  Conversion finished with error code 0.");

                // A zero input sum would divide by zero below, so the ratio is computed only when
                // some input bytes were counted.
                if (ulSizeFiles > 0)
                {
                    System.IO.FileInfo fi2 = new System.IO.FileInfo(targetName);
                    ulSizeTarget = fi2.Length;
                    
                    if (ulSizeTarget == 0 )
                    {
                        CompressionResult = 0;
                    }
                    else
                    { 
                        // The output size is taken as a whole percentage of the input size,
                        // truncated by integer division. For example, 500,000 bytes out of
                        // 2,000,000 gives 50,000,000 / 2,000,000 = 25.
                        CompressionResult = (int)((ulSizeTarget * 100) / ulSizeFiles);

                        // consistency check:
                        if (CompressionResult == 0)
                        {
                            // Truncation can reach zero for a tiny output: 10,000 bytes out of
                            // 2,000,000 gives 1,000,000 / 2,000,000 = 0. A non-empty target is
                            // therefore reported as 1, which leaves 0 for an empty target only.
                            CompressionResult = 1; // set 1% for very good compression
                        }
                    }
                }
            }

            // Both sizes are set even when compression failed, and in that case OutputSize stays 0
            // because the target is never measured.
            InputSize = (int)ulSizeFiles;
            OutputSize = (int)ulSizeTarget;

            // Integer division truncates each unit, so 3,145,728 bytes is logged as 3072 KB and 3
            // MB.
            msg = string.Format("input size:  {0} [Bytes]  {1} [KB]  {2} [MB]",
                InputSize, InputSize / 1024, InputSize / (1024 * 1024));
            log.Debug(msg);

            msg = string.Format("output size: {0} [Bytes]  {1} [KB]  {2} [MB]",
                OutputSize, OutputSize / 1024, OutputSize / (1024 * 1024));
            log.Debug(msg);

            return this._bOK;

        } // StartConversion();


        /// <summary>
        /// Determines the last error occured during conversion (if any).
        /// </summary>
        /// <returns></returns>
        public PdfDtEngineError GetLastError()
        {
            // Wraps the code from whichever of CheckPassword or StartConversion ran last; before
            // either has run, the code is 0.
            return new PdfDtEngineError(this._errorCode);
        }


        #endregion //Interface Members

        #region Properties

        /// <summary>
        /// Source file name
        /// </summary>
        public List<string> FileNames
        {
            get;
            set;
        }

        /// <summary>
        /// Document target name
        /// </summary>
        public string TargetFilename
        {
            get;
            set;
        }


        /// <summary>
        /// Determines the number of pages of a file, -1 on failure.
        /// </summary>
        public int GetPageCount(string fileName)
        {
            // Keeps no state. Returns -1 only when CheckFile throws, and otherwise returns
            // whatever count the library wrote.
            uint countPages = 0;
            try
            {
                PdfDtEngineLib.CheckFile(fileName, out countPages);
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in PdfDtEngine.GetPageCount: {0}.", e);
                return -1;
            }

            return (int)countPages;
        }


        /// <summary>
        /// StartConversion passes this delegate and the two below straight to CompressFiles, so set
        /// them before starting a conversion.
        /// </summary>
        public PdfDtGeneralProgress PDFGeneralProgress
        {
            get;
            set;
        }

        public PdfDtFileProgress PDFFileProgress
        {
            get;
            set;
        }

        public PdfDtFileProgressCompletion PDFFileProgressCompletion
        {
            get;
            set;
        }

        /// <summary>
        /// CheckPassword hands this to CheckEncryptedPassword.
        /// </summary>
        public GxCryptLogger GxCryptLogger
        {
            get;
            set;
        }
        /// <summary>
        /// Output size as a percentage of input size, from the last conversion with a counted
        /// input. 1 is the smallest value for a non-empty target.
        /// </summary>
        public int CompressionResult
        {
            get;
            set;
        }

        /// <summary>
        /// Byte total of the inputs in the last conversion, narrowed from long to int.
        /// </summary>
        public int InputSize
        {
            get;
            set;
        }

        /// <summary>
        /// Byte size of the target after the last conversion, narrowed from long to int, or 0 when
        /// it was not measured.
        /// </summary>
        public int OutputSize
        {
            get;
            set;
        }

        public int Quality
        {
            get;
            set;
        }

        public EngineEnums.Profiles Profile
        {
            get;
            set;
        }

        public EngineEnums.Compats Compatibility
        {
            get;
            set;
        }

        public EngineEnums.OCRLanguages OCR
        {
            get
            {
                return this._ocr;
            }

            set
            {
                // Not_a_Language is replaced according to the current thread's UI culture. Only
                // the exact name de-DE selects GermanNewSpelling, so de-AT or de-CH get English
                // like every other culture.
                if (value == EngineEnums.OCRLanguages.Not_a_Language)
                {
                    System.Globalization.CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentUICulture;
                    if (ci.Name == "de-DE")
                    {
                        value = EngineEnums.OCRLanguages.GermanNewSpelling;
                    }
                    else
                    {
                        value = EngineEnums.OCRLanguages.English;
                    }
                }
                this._ocr = value;
            }
        }

        public int MaskCodec
        {
            get;
            set;
        }


        public int FastWebView
        {
            get;
            set;
        }

        public int DefaultResolution
        {
            get;
            set;
        }

        /// <summary>
        /// License status reported by the engine library.
        /// </summary>
        public EngineEnums.PdfDtLicenseStatus LicenseStatus
        {
            get
            {
                // The library is queried on every read rather than the value being cached, and its
                // raw integer is cast to the enum.
                return (EngineEnums.PdfDtLicenseStatus)PdfDtEngineLib.GetLicenseStatus();
            }
        }

        #endregion //Properties

        #region Non-Interface members

        public EngineEnums.PdfDtLicenseStatus SetLicense(uint key1, uint key2)
        {
            // Returns the library's status for the given key pair, cast the same way as
            // LicenseStatus.
            return (EngineEnums.PdfDtLicenseStatus)PdfDtEngineLib.SetLicense(key1, key2);
        }

        #endregion

        /// <summary>
        /// One logger for the class, named after PdfDtEngine through reflection on the declaring
        /// type.
        /// </summary>
        internal static readonly log4net.ILog log =
            log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Shared result code, written by CheckPassword and StartConversion and read by
        /// GetLastError.
        /// </summary>
        int _errorCode;
        /// <summary>
        /// Backing field for OCR, so that the setter can remap Not_a_Language before storing it.
        /// </summary>
        EngineEnums.OCRLanguages _ocr;
        /// <summary>
        /// Outcome of the current or last StartConversion, which that method returns.
        /// </summary>
        private bool _bOK = true;
    }
}
