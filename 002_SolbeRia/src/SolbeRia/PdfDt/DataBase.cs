using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using log4net;
using SolbeRia.Utilities;
using SolbeRia.PdfDt.SendFileTo;

namespace SolbeRia.PdfDt
{
    public class DataBase
    {
        public const int ERR_EMPTY_INPUT_LIST = -555;

        private Input _input;
        private Output _output;
        private GxText _errorText;

        // for external use:
        public Input Input { get { return _input; } set { _input = value; } }
        public Output Output { get { return _output; } set { _output = value; } }

        private Dictionary<int, GxText> _dictErrorMsg = new Dictionary<int, GxText>();

        // ********************************************************************
        // Methods
        // ********************************************************************

        /// <summary>
        /// Constructor of database class.
        /// </summary>
        public DataBase()
        {
            _input = new Input(new PageCountDelegate(GetPageHelper));
            _output = new Output();
            Dirty = true;
            CurrentFileIndex = -1;

            // init language dependent system text (must be done before reading configuration
            // to initialize and distinct between user-defined output folder and system-defined):            
            GxText.InitializeSystemText();

            _dictErrorMsg.Add(0, GxText.msgSuccess);
            _dictErrorMsg.Add(PdfDtEngineError.PdfDtErrorCode.cPDFDT_Error_Invalid_Parameter, GxText.pdfEngineErr_InvalidParameter);
            _dictErrorMsg.Add(PdfDtEngineError.PdfDtErrorCode.cPDFDT_Error_Read_File, GxText.pdfEngineErr_ReadFile);
            _dictErrorMsg.Add(PdfDtEngineError.PdfDtErrorCode.cPDFDT_Error_Write_File, GxText.pdfEngineErr_WriteFile);
            _dictErrorMsg.Add(PdfDtEngineError.PdfDtErrorCode.cPDFDT_Error_Unsupported_Filetype, GxText.pdfEngineErr_UnsupportedFile);
            _dictErrorMsg.Add(PdfDtEngineError.PdfDtErrorCode.cPDFDT_Error_Unsupported_Image, GxText.pdfEngineErr_UnsupportedImage);
            _dictErrorMsg.Add(PdfDtEngineError.PdfDtErrorCode.cPDFDT_Error_Ocr, GxText.pdfEngineErr_OCR);
            _dictErrorMsg.Add(PdfDtEngineError.PdfDtErrorCode.cPDFDT_Error_Fatal, GxText.pdfEngineErr_Fatal);
            _dictErrorMsg.Add(-262162, GxText.pdfEngineErr_InvalidIccProfile);
            _dictErrorMsg.Add(-262454, GxText.pdfEngineErr_CorruptPdf_FailureRecode);
            _dictErrorMsg.Add(-262478, GxText.pdfEngineErr_CorruptPdf_InvalidXmp);
            _dictErrorMsg.Add(-262482, GxText.pdfEngineErr_CorruptPdf_InvalidRdf);

            _dictErrorMsg.Add(-131092, GxText.pdfEngineErr_UnsupportedFiletype);
            _dictErrorMsg.Add(-131127, GxText.pdfEngineErr_UnsupportedColorspace);
            _dictErrorMsg.Add(-131126, GxText.pdfEngineErr_UnsupportedTiling);
            _dictErrorMsg.Add(-131124, GxText.pdfEngineErr_UnsupportedCompression);
            _dictErrorMsg.Add(-131125, GxText.pdfEngineErr_UnsupportedNonInterleaved);
            _dictErrorMsg.Add(-131128, GxText.pdfEngineErr_UnsupportedSpp);
            _dictErrorMsg.Add(-131129, GxText.pdfEngineErr_UnsupportedBps);

        }

        public static bool Callback_GxCryptLogger(int logLevel, [MarshalAs(UnmanagedType.LPWStr)] string logText)
        {            
            log.Debug(logText);
            return true;
        }

        public bool CheckPassword(string password, bool simulate)
        {
            bool ret = true;
            try
            {
                if (simulate)
                {
                    ret = false;
                }
                else
                {
                    // enable logging about how password checking works
                    GxCryptLogger logger = new GxCryptLogger(Callback_GxCryptLogger);

                    IPdfDtEngine pdf = PdfDtFactory.Engine;
                    pdf.GxCryptLogger = logger;

                    switch (pdf.CheckPassword(password))
                    {
                        case EngineEnums.CheckPasswordResult.Ok:
                            ret = true;
                            break;

                        case EngineEnums.CheckPasswordResult.ConditionFailed:
                            ret = false;
                            _errorText = GxText.errEncryption;
                            break;

                        case EngineEnums.CheckPasswordResult.ProgramError:
                        default:
                            ret = false;
                            _errorText = GxText.errEncryptionProg;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Helper method for getting a page count of a PDF.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private int GetPageHelper(string fileName)
        {
            IPdfDtEngine pdf = PdfDtFactory.Engine;

            return pdf.GetPageCount(fileName);
        }

        /// <summary>
        /// Returns last error text. Additionally it can clear text.
        /// </summary>
        /// <param name="clear"></param>
        /// <returns></returns>
        public GxText GetErrorText(bool clear)
        {
            // get text:
            GxText ret = _errorText;

            if (clear)
            {
                _errorText = null;
            }
            return ret;
        }


        /// <summary>
        /// TRUE = if Compress PDF was not yet started after adding items or changing settings.
        /// Will be set to false after pressing Compress PDF.
        /// </summary>
        public bool Dirty
        {
            get;
            set;
        }

        /// <summary>
        /// TRUE = there was an error
        /// </summary>
        public bool Buggy
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the total size in bytes of source and compressed file list.
        /// </summary>
        /// <param name="allFileSize"></param>
        /// <param name="allCompressedFileSize"></param>
        public void GetFileStatistic(out long allFileSize, out long allCompressedFileSize)
        {
            allFileSize = 0;

            allCompressedFileSize = 0;

            IPdfDtEngine pdf = PdfDtFactory.Engine;

            allFileSize = pdf.InputSize;

            allCompressedFileSize = pdf.OutputSize;

        }

        /// <summary>
        /// Getter method. Returns file size.
        /// </summary>
        /// <param name="fileIndex"></param>
        /// <returns></returns>
        public long GetFileSize(int fileIndex)
        {
            FileBase fileBase = Input.Files[fileIndex];

            return fileBase.Size;
        }
  
        public string DefaultInputFolder { get; set; }


        /// <summary>
        /// Swaps two elements within the list.
        /// </summary>
        /// <param name="i"></param>
        /// <param name="j"></param>
        private void Swap(int i, int j)
        {
            FileBase temp;

            temp = Input.Files[i];

            Input.Files[i] = Input.Files[j];

            Input.Files[j] = temp;

        }

        /// <summary>
        /// Moves an item in the list one position up.
        /// </summary>
        /// <param name="id"></param>
        public int MoveUp(int id)
        {
            for (int i = 0; i < Input.Files.Count; i++)
            {
                FileBase file = Input.Files[i];

                if (file.Id == id)
                {

                    if (i > 0)
                    {
                        Swap(i - 1, i);

                        return (i - 1);
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Moves an item in the list one position down.
        /// </summary>
        /// <param name="id"></param>
        public int MoveDown(int id)
        {
            for (int i = 0; i < Input.Files.Count; i++)
            {
                FileBase file = Input.Files[i];

                if (file.Id == id)
                {

                    if (i < Input.Files.Count - 1)
                    {
                        Swap(i, i + 1);

                        return (i + 1);
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Deletes an entry from the list of input files. Returns next available entry.
        /// </summary>
        /// <param name="id"></param>
        public int DeleteEntry(int id)
        {

            for (int i = 0; i < Input.Files.Count; i++)
            {
                FileBase file = Input.Files[i];

                if (file.Id == id)
                {
                    Input.Files.RemoveAt(i);

                    if (i > 0)
                    {
                        return (i - 1);
                    }
                    else
                    {
                        return 0;
                    }

                }
            }

            return -1;
        }

        // is file part of input list (recursive list)?
        public bool CheckFileNameVersusInput(string fileName)
        {
            bool noError = true;

            if (Input.IsInActiveList(fileName))
            {
                _errorText = GxText.fileInInputListError;

                noError = false;
            }

            return noError;
        }

        // check file name for illegal strings
        public int CheckFileNameSyntax(string fileName)
        {
            int retValue = 0;

            bool firstIsColon = fileName.StartsWith(":");

            int indexLastColon = fileName.LastIndexOf(":");

            if (indexLastColon > 1
                || firstIsColon
                || fileName.Contains("*")
                || fileName.Contains("?")
                || fileName.Contains("<")
                || fileName.Contains(">")
                || fileName.Contains("|"))
            {
                _errorText = GxText.fileSyntaxError;

                retValue = 1;
            }
            else
            {
                if (Path.GetFileNameWithoutExtension(fileName) == String.Empty)
                {
                    _errorText = GxText.errDBNoFile;

                    retValue = 2;
                }
                else
                {
                    if (!Path.HasExtension(fileName)
                        || Path.GetExtension(fileName).ToLower() != ".pdf")
                    {
                        _errorText = GxText.errDBWrongExtension;

                        retValue = 3;
                    }
                }
            }

            return retValue;
        }

        // current file index
        public int CurrentFileIndex
        {
            get;
            set;
        }

        /// <summary>
        /// After an error in batch has occured, this method returns the faulty file.
        /// </summary>
        /// <returns></returns>
        public string GetFaultyFile()
        {
            IPdfDtEngine pdf = PdfDtFactory.Engine;

            PdfDtEngineError err = pdf.GetLastError();

            // echter Schreibfehler von PdfDt

            if (err.RawErrorCode == PdfDtEngineError.PdfDtErrorCode.cPDFDT_Error_Write_File)
            {
                // item was processed, so index 0 is fine
                return this.Input.ResultFile.TargetFileName;
            }
            else
            {
                int index = this.Output.FileIndex;

                if (index < 0 || index >= Input.Files.Count)
                {
                    return "";
                }

                return Input.Files[index].FullName;

            }
        }

        /// <summary>
        /// Do conversion
        /// </summary>
        /// <param name="generalProgress"></param>
        /// <param name="fileProgress"></param>
        /// <param name="fileProgressCompletion"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool StartConversion(
            PdfDtGeneralProgress generalProgress,
            PdfDtFileProgress fileProgress,
            PdfDtFileProgressCompletion fileProgressCompletion, out int result)
        {
            bool ret = false;

            result = 0;

            IPdfDtEngine pdf = PdfDtFactory.Engine;

            // Note: ownership of the delegates stays with the caller!
            // So they do not become finalized when the close the method

            pdf.PDFGeneralProgress = generalProgress;
            pdf.PDFFileProgress = fileProgress;
            pdf.PDFFileProgressCompletion = fileProgressCompletion;

            pdf.TargetFilename = Input.ResultFile.TargetFileName;

            pdf.FileNames = Input.GetActiveFileNames();

            if (pdf.FileNames == null || pdf.FileNames.Count == 0)
            {
                log.Error("+--------E R R O R------------------------+");
                log.Error("|  List of selected files is empty!!      |");
                log.Error("|     ==> no conversion possible.         |");
                log.Error("+-----------------------------------------+");

                _errorText = GxText.errEmptyFileList;
                Buggy = true;
                return false;
            }

            Input.Consolidate();


            // write files to log
            bool headline = true;
            string info;
            foreach (FileBase fileBase in Input.Files)
            {
                if (headline)
                {
                    info = String.Format("Processing files from folder:   {0}", fileBase.Path);
                    log.Info(info);
                }

                if (fileBase.Active)
                {
                    info = String.Format("   {0}", fileBase.Name);
                    log.Info(info);

                    headline = false;
                }
            }


            PdfDtEngineError egxa;

            try
            {
                Buggy = false;

                // Start conversion
                ret = pdf.StartConversion(0);

                if (!ret)
                {
                    egxa = pdf.GetLastError();

                    _errorText = this.GetErrorText(egxa);

                    Buggy = true;

                    log.Error("Conversion failed:");

                    info = String.Format("{0}", _errorText.ToText());
                    log.Error(info);

                    info = String.Format("{0}{1}", "Library Error Code = ", _errorText.ErrorCode);
                    log.Error(info);

                    info = String.Format("Library = {0}", egxa.GetLibSource());
                    log.Error(info);                    
                }
            }
            catch (Exception e)
            {
                ret = false;
                Buggy = true;
                _errorText = GxText.pdfEngineErr_Fatal;

                log.Error("Unexpected exception occured.", e);
            }

            result = pdf.CompressionResult;

            Dirty = false;

            return ret;

        }

        /// <summary>
        /// Returns the error text for an engine error.
        /// </summary>
        /// <param name="pdfError"></param>
        /// <returns></returns>
        private GxText GetErrorText(PdfDtEngineError pdfError)
        {
            GxText text;
            _dictErrorMsg.TryGetValue(pdfError.RawErrorCode, out text);
            // found?
            if (text != null)
            {
                return text;
            }
            // For unknown failures display generic text:
            else if (pdfError.IsOcrError)
            {
                return new GxText("PDFENGINE_ERR_GENERIC_OCR", "PDFENGINE_ERR_GENERIC_OCR_EFFECT", "PDFENGINE_ERR_GENERIC_OCR_CAUSE", "PDFENGINE_ERR_GENERIC_OCR_REPAIR", pdfError.ErrorCode);
            }
            else if (pdfError.IsPdfLibError)
            {
                return new GxText("PDFENGINE_ERR_GENERIC_PDFLIB", "PDFENGINE_ERR_GENERIC_PDFLIB_EFFECT", "PDFENGINE_ERR_GENERIC_PDFLIB_CAUSE", "PDFENGINE_ERR_GENERIC_PDFLIB_REPAIR", pdfError.ErrorCode);
            }
            else if (pdfError.IsImageLibError)
            {
                return new GxText("PDFENGINE_ERR_GENERIC_IMAGELIB", "PDFENGINE_ERR_GENERIC_IMAGELIB_EFFECT", "PDFENGINE_ERR_GENERIC_IMAGELIB_CAUSE", "PDFENGINE_ERR_GENERIC_IMAGELIB_REPAIR", pdfError.ErrorCode);
            }
            else
            {
                return new GxText("PDFENGINE_ERR_GENERIC", "PDFENGINE_ERR_GENERIC_EFFECT", "PDFENGINE_ERR_GENERIC_CAUSE", "PDFENGINE_ERR_GENERIC_REPAIR", pdfError.ErrorCode);
            }
        }

        /// <summary>
        /// Sends output file to chosen email adress.
        /// </summary>
        public int SendEmail()
        {
            int result = 0;

            MAPI mapi = new MAPI();

            mapi.AddAttachment(Input.ResultFile.TargetFileName);

            result = mapi.SendMailPopup("", GxText.msgEmailBody.ToText());

            if (result > 0)
            {
                _errorText = GxText.errMapiSend;
                _errorText.ErrorCode = result;
                CurrentFileIndex = -1;
            }

            return result;
        }

        /// <summary>
        /// Open with....
        /// </summary>
        public void OpenPDF()
        {
            System.Diagnostics.Process.Start(Input.ResultFile.TargetFileName);
        }
        

        /// <summary>
        /// Deletes a file.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private bool FileDelete(string fileName)
        {
            bool noError = true;

            try
            {
                File.Delete(fileName);

                string info = String.Format("File {0} deleted.", fileName);
                log.Debug(info);
            }
            catch (System.Exception e)
            {
                _errorText = GxText.errDBCannotDeleteOutputFile;
                log.Debug("Exception in PdfDt.Main: ", e);
                noError = false;
            }

            return noError;
        }

        /// <summary>
        /// Tests if a target path is acceptable.
        /// </summary>
        /// <param name="outputFile">Target path</param>
        /// <returns>0 = success, 1 = invalid file name, 2 = file is part of the input list</returns>
        public int FormalTargetPathCheck(string outputFile)
        {
            int retCode = 0;

            if (0 != CheckFileNameSyntax(outputFile))
            {
                retCode = 1;
            }
            // check input and output for the same folder
            else if (!CheckFileNameVersusInput(outputFile))
            {
                retCode = 2;
            }

            return retCode;

        }

        /// <summary>
        /// Creates a target path including a PDF file as output.
        /// </summary>
        /// <param name="outputFile">Target path</param>
        /// <param name="oracle">Asks whether an existing file shall be overwritten</param>
        /// <returns>Yes for success, No for break, Error for an error</returns>
        public TriState CreateTargetPath(string outputFile, Oracle oracle)
        {
            TriState retValue = TriState.Yes;

            // check target path for illegal strings
            if (0 != CheckFileNameSyntax(outputFile))
            {
                retValue = TriState.Error;
            }
            else if (!CheckFileNameVersusInput(outputFile))
            {
                // check input and output for the same folder

                retValue = TriState.Error;
            }
            else
            {
                // Extract the path
                string path = Input.GetFolderName(outputFile);

                // Check for existance
                if (!Input.CheckExistFolder(path))
                {
                    if (!Input.CreateFolder(path))
                    {
                        _errorText = GxText.errDBCannotCreateOutputDir;
                        retValue = TriState.Error;
                    }
                }
                else if (!Input.CheckAccessFolder(path))
                {                    
                    _errorText = GxText.errDBCannotCreateOutputFile;
                    retValue = TriState.Error;
                }
                else
                {
                    // Check if the given file exists:
                    if (File.Exists(outputFile))
                    {
                        // Ask if the file shall be overwritten

                        if (oracle.Ask() == Oracle.QREsult.No)
                        {
                            retValue = TriState.No;
                        }
                        else if (!FileDelete(outputFile))
                        {
                            // Delete the old one
                            retValue = TriState.Error;
                        }
                    }
                }

            }

            return retValue;
        }


        private static readonly ILog log = LogManager.GetLogger(
                System.Reflection.MethodBase.GetCurrentMethod().DeclaringType
        );

    }
}
