/*
 * Maps the program's display strings and engine error descriptions to keys in an embedded string
 * table, and resolves those keys through a shared ResourceManager. InitializeSystemText fills a
 * set of static GxText instances. Each instance holds only keys and, for engine errors, an integer
 * error code, so no text is looked up at that point. Callers read a static instance and call
 * ToText, ToEffectText, ToCauseText or ToRepairText, which all go through ToRawText and then
 * GetString, so each text follows the UI culture current at the moment of the call. A key with a
 * missing or empty entry comes back as the key itself, and the NoTranslation flag skips the lookup
 * entirely. Every static property stays null until InitializeSystemText has run.
 */
namespace SolbeRia.PdfDt
{
    using System.Resources;

    /// <summary>
    /// Each instance stands for one piece of display text: a main key, an effect key, a cause key,
    /// a repair key and an integer error code. The text is resolved again on every To...Text call
    /// rather than stored.
    /// </summary>
    public class GxText
    {
        /// <summary>
        /// The base name and assembly fix which embedded table is read, and every instance shares
        /// this one manager. It is created by the static field initializer before the class is
        /// first used. The lookups in ToRawText depend on it: if no table with this base name
        /// exists, the resource manager raises its own exception instead of returning null, so the
        /// key fallback would not apply.
        /// </summary>
        private static ResourceManager _resMgr = new ResourceManager("SolbeRia.PdfDt.Resources.Strings", System.Reflection.Assembly.GetExecutingAssembly());

        /// <summary>
        /// Passing null as the culture makes the ResourceManager use the thread's current UI
        /// culture, falling back through parent cultures to the neutral table. For a name with no
        /// entry it returns null, which ToRawText turns into the key itself. Because this method is
        /// public, other code can read any key directly, bypassing both the NoTranslation flag and
        /// that fallback.
        /// </summary>
        public static string GetString(string name)
        {
            return _resMgr.GetString(name, null);
        }

        /// <summary>
        /// Must run before any static property below is read. Until then each property is null, and
        /// a call such as GxText.msgStart.ToText() throws NullReferenceException. It stores keys
        /// and codes only, so the culture is read later, when a To...Text method runs, and a
        /// culture change after this call still takes effect. Calling it again replaces every
        /// instance, which drops any NoTranslation flag set on the old ones.
        /// </summary>
        public static void InitializeSystemText()
        {
            // One-key constructor for column headers, labels, help texts and messages: the effect
            // and cause keys become the main key, and the error code stays 0.
            LViewHeaderNumber = new GxText("LVIEW_HEADER_NUMBER");
            LViewHeaderName = new GxText("LVIEW_HEADER_NAME");
            LViewHeaderSize = new GxText("LVIEW_HEADER_SIZE");
            LViewHeaderLastAccess = new GxText("LVIEW_HEADER_LASTACCESS");
            LViewHeaderPageCount = new GxText("LVIEW_HEADER_PAGECOUNT");
            LViewHeaderState = new GxText("LVIEW_HEADER_STATUS");
            LViewHeaderComment = new GxText("LVIEW_HEADER_COMMENT");
            LViewHeaderFolder = new GxText("LVIEW_HEADER_FOLDER");
            guiProductTitle = new GxText("PDFDT_PRODUCT_TITLE");
            helplabelInputFolder = new GxText("LABEL_INPUTFOLDER_HELP");
            helpbuttonStart = new GxText("BTN_START_HELP");
            helpbuttonOpenPDF = new GxText("BTN_OPEN_HELP");
            helpbuttonSendEmail = new GxText("BTN_SEND_HELP");
            helpbuttonOptions = new GxText("BTN_OPTIONS_HELP");
            helpbuttonErrorHelp = new GxText("BTN_ERROR_HELP");
            helpbuttonExit = new GxText("BTN_EXIT_HELP");
            helpbuttonExit2 = new GxText("BTN_EXIT_HELP_2");
            helpbuttonBrowse = new GxText("BTN_BROWSE_HELP");
            helptextBoxTargetFile = new GxText("TEXTBOX_TARGETFILE_HELP");
            helpbuttonFileSelect = new GxText("BTN_FILE_SELECT_HELP");
            helpbuttonFolderSelect = new GxText("BTN_FOLDER_SELECT_HELP");
            helpbuttonPredefinedFolderSelect = new GxText("BTN_PREDEFINED_FOLDERSELECT_HELP");
            helpbuttonMoveUp = new GxText("BTN_MOVEUP_HELP");
            helpbuttonMoveDown = new GxText("BTN_MOVEDOWN_HELP");
            helpbuttonDelete = new GxText("BTN_DELETE_HELP");
            helpbuttonInfo = new GxText("BTN_INFO_HELP");
            helpbuttonHelp = new GxText("BTN_HELP_HELP");
            helpbuttonHelpDlg = new GxText("BTN_HELP_HELPDLG");
            helpbuttonAllChecked = new GxText("BTN_ALLCHECKED_HELP");
            helpbuttonAllUnChecked = new GxText("BTN_ALLUNCHECKED_HELP");
            helplistViewFileNames = new GxText("LVIEW_HELP");
            helplabelTimeDuration = new GxText("LABEL_DURATION_HELP");
            helplabelSizeInput = new GxText("LABEL_SIZE_INPUT_HELP");
            helplabelCountInput = new GxText("LABEL_COUNT_INPUT_HELP");
            helplabelSizeOutput = new GxText("LABEL_SIZE_OUTPUT_HELP");
            helplabelCompressionResult = new GxText("LABEL_COMPRESSION_RESULT_HELP");
            helpbuttonLicenseKey = new GxText("BTN_LICENSEKEY_HELP");
            helpcheckBoxInfo = new GxText("CHECKBOX_INFO_HELP");
            // Status and result messages, still one key each; the order of these assignments has
            // no effect, because each line only stores a new object.
            msgStart = new GxText("MSG_START");
            msgFileSelected = new GxText("MSG_FILE_SELECTED");
            msgFolderSelected = new GxText("MSG_FOLDER_SELECTED");
            msgEntryMovedUp = new GxText("MSG_ENTRY_MOVED_UP");
            msgEntryMovedDown = new GxText("MSG_ENTRY_MOVED_DOWN");
            msgEntryMovedTop = new GxText("MSG_ENTRY_MOVED_TOP");
            msgEntryMovedBottom = new GxText("MSG_ENTRY_MOVED_BOTTOM");
            msgEntryDeleted = new GxText("MSG_ENTRY_DELETED");
            msgConversionStarted = new GxText("MSG_CONVERSION_STARTED");
            msgSuccess = new GxText("MSG_SUCCESS");
            msgGrade = new GxText("MSG_GRADE");
            msgInput = new GxText("MSG_INPUT");
            msgOutput = new GxText("MSG_OUTPUT");
            msgEmailBody = new GxText("MSG_EMAIL_BODY");
            wrnFileIcon = new GxText("WARN_FILE_ICONS");
            errNoPDF = new GxText("ERR_NO_PDF");
            wrnOperationCancelled = new GxText("WARN_OPERATION_CANCELLED");
            msgDBPDFSelected = new GxText("DB_PDF_SELECTED");
            msgDBExistQuestion = new GxText("DB_EXIST_QUESTION");
            errDBNoFile = new GxText("DB_ERR_NO_FILE");
            errDBWrongExtension = new GxText("DB_ERR_WRONG_EXTENSION");
            errDBFolderNotExist = new GxText("DB_ERR_FOLDER_NOT_EXIST");
            errDBNoAccess = new GxText("DB_ERR_NO_ACCESS");
            errDBCannotCreateOutputDir = new GxText("DB_ERR_CANNOT_CREATE_OUTDIR");
            errDBCannotCreateOutputFile = new GxText("DB_ERR_CANNOT_CREATE_OUTFILE");
            errDBCannotDeleteOutputFile = new GxText("DB_ERR_CANNOT_DELETE_OUTFILE");
            errMapiSend = new GxText("MAPI_SEND_ERROR");
            errEncryption = new GxText("ERR_ENCRYPTION");
            errEncryptionProg = new GxText("ERR_ENCRYPTION_PROG");
            errEmptyFileList = new GxText("ERR_EMPTY_FILE_LIST");
            // Combo box entries, built like the other one-key entries, so each one's effect and
            // cause texts equal its main text.
            cboxNone = new GxText("DLG_ENCOPT_CBOX_NONE");
            cboxGerman = new GxText("DLG_ENCOPT_CBOX_GERMAN");
            cboxGermanNew = new GxText("DLG_ENCOPT_CBOX_GERMANNEW");
            cboxEnglish = new GxText("DLG_ENCOPT_CBOX_ENGLISH");
            cboxSpanish = new GxText("DLG_ENCOPT_CBOX_SPANISH");
            cboxPortuguese = new GxText("DLG_ENCOPT_CBOX_PORTUGUESE");
            cboxPortugueseBrazil = new GxText("DLG_ENCOPT_CBOX_PORTUGUESE_BRAZIL");
            cboxFrench = new GxText("DLG_ENCOPT_CBOX_FRENCH");
            // The five-argument form stores a main key, effect key, cause key and repair key, plus
            // the engine error code the entry belongs to. Each To...Text method resolves its own
            // key, so a missing repair entry shows only the repair key and leaves the other three
            // texts intact.
            pdfEngineErr_Fatal = new GxText("PDFENGINE_ERR_FATAL",
                                            "PDFENGINE_ERR_FATAL_EFFECT",
                                            "PDFENGINE_ERR_FATAL_CAUSE",
                                            "PDFENGINE_ERR_FATAL_REPAIR",
                                            PdfDtEngineError.PdfDtErrorCode.cPDFDT_Error_Fatal);
            // The two-argument form leaves the effect, cause and repair keys empty, so for this
            // entry and the write-file entry only ToText yields a keyed message. The other three
            // methods look up an empty key.
            pdfEngineErr_InvalidParameter = new GxText("PDFENGINE_ERR_INVALID_PARAMETER", PdfDtEngineError.PdfDtErrorCode.cPDFDT_Error_Invalid_Parameter);
            pdfEngineErr_OCR = new GxText("PDFENGINE_ERR_OCR",
                                          "PDFENGINE_ERR_GENERIC_OCR_EFFECT",
                                          "PDFENGINE_ERR_GENERIC_OCR_CAUSE",
                                          "PDFENGINE_ERR_GENERIC_OCR_REPAIR",
                                          PdfDtEngineError.PdfDtErrorCode.cPDFDT_Error_Ocr);
            pdfEngineErr_ReadFile = new GxText("PDFENGINE_ERR_READ_FILE",
                                            "PDFENGINE_ERR_READ_FILE_EFFECT",
                                            "PDFENGINE_ERR_READ_FILE_CAUSE",
                                            "PDFENGINE_ERR_READ_FILE_REPAIR",
                                            PdfDtEngineError.PdfDtErrorCode.cPDFDT_Error_Read_File);
            pdfEngineErr_WriteFile = new GxText("PDFENGINE_ERR_WRITE_FILE", PdfDtEngineError.PdfDtErrorCode.cPDFDT_Error_Write_File);
            pdfEngineErr_UnsupportedFile = new GxText("PDFENGINE_ERR_UNSUPPORTED_FILETYPE",
                                                      "PDFENGINE_ERR_UNSUPPORTED_FILETYPE_EFFECT",
                                                      "PDFENGINE_ERR_UNSUPPORTED_FILETYPE_CAUSE",
                                                      "PDFENGINE_ERR_UNSUPPORTED_FILETYPE_REPAIR",
                                                      PdfDtEngineError.PdfDtErrorCode.cPDFDT_Error_Unsupported_Filetype);
            // This entry uses exactly the same four keys as pdfEngineErr_UnsupportedFile above, so
            // both show identical texts. Only ErrorCode tells them apart:
            // cPDFDT_Error_Unsupported_Filetype on the first and
            // cPDFDT_Error_ImageLibUnsupportedFiletype here.
            pdfEngineErr_UnsupportedFiletype = new GxText("PDFENGINE_ERR_UNSUPPORTED_FILETYPE",
                                                          "PDFENGINE_ERR_UNSUPPORTED_FILETYPE_EFFECT",
                                                          "PDFENGINE_ERR_UNSUPPORTED_FILETYPE_CAUSE",
                                                          "PDFENGINE_ERR_UNSUPPORTED_FILETYPE_REPAIR",
                                                          PdfDtEngineError.PdfDtErrorCode.cPDFDT_Error_ImageLibUnsupportedFiletype);
            pdfEngineErr_UnsupportedImage = new GxText("PDFENGINE_ERR_UNSUPPORTED_IMAGE",
                                                       "PDFENGINE_ERR_UNSUPPORTED_IMAGE_EFFECT",
                                                       "PDFENGINE_ERR_UNSUPPORTED_IMAGE_CAUSE",
                                                       "PDFENGINE_ERR_UNSUPPORTED_IMAGE_REPAIR",
                                                       PdfDtEngineError.PdfDtErrorCode.cPDFDT_Error_Unsupported_Image);
            pdfEngineErr_InvalidIccProfile = new GxText("PDFENGINE_ERR_INVALID_ICC",
                                                        "PDFENGINE_ERR_INVALID_ICC_EFFECT",
                                                        "PDFENGINE_ERR_INVALID_ICC_CAUSE",
                                                        "PDFENGINE_ERR_INVALID_ICC_REPAIR",
                                                        PdfDtEngineError.PdfDtErrorCode.cPDFDT_Error_PdfLibInvalidIcc);
            pdfEngineErr_UnsupportedColorspace = new GxText("PDFENGINE_ERR_UNSUPPORTED_COLORSPACE",
                                                            "PDFENGINE_ERR_UNSUPPORTED_COLORSPACE_EFFECT",
                                                            "PDFENGINE_ERR_UNSUPPORTED_COLORSPACE_CAUSE",
                                                            "PDFENGINE_ERR_UNSUPPORTED_COLORSPACE_REPAIR",
                                                            PdfDtEngineError.PdfDtErrorCode.cPDFDT_Error_ImageLibUnsupportedColorspace);
            pdfEngineErr_UnsupportedTiling = new GxText("PDFENGINE_ERR_UNSUPPORTED_TILING",
                                                        "PDFENGINE_ERR_UNSUPPORTED_TILING_EFFECT",
                                                        "PDFENGINE_ERR_UNSUPPORTED_TILING_CAUSE",
                                                        "PDFENGINE_ERR_UNSUPPORTED_TILING_REPAIR",
                                                        PdfDtEngineError.PdfDtErrorCode.cPDFDT_Error_ImageLibUnsupportedTiling);
            pdfEngineErr_UnsupportedCompression = new GxText("PDFENGINE_ERR_UNSUPPORTED_COMPRESSION",
                                                             "PDFENGINE_ERR_UNSUPPORTED_COMPRESSION_EFFECT",
                                                             "PDFENGINE_ERR_UNSUPPORTED_COMPRESSION_CAUSE",
                                                             "PDFENGINE_ERR_UNSUPPORTED_COMPRESSION_REPAIR",
                                                             PdfDtEngineError.PdfDtErrorCode.cPDFDT_Error_ImageLibUnsupportedCompression);
            pdfEngineErr_UnsupportedNonInterleaved = new GxText("PDFENGINE_ERR_UNSUPPORTED_NONINTERLEAVED",
                                                                "PDFENGINE_ERR_UNSUPPORTED_NONINTERLEAVED_EFFECT",
                                                                "PDFENGINE_ERR_UNSUPPORTED_NONINTERLEAVED_CAUSE",
                                                                "PDFENGINE_ERR_UNSUPPORTED_NONINTERLEAVED_REPAIR",
                                                                PdfDtEngineError.PdfDtErrorCode.cPDFDT_Error_ImageLibUnsupportedNonInterleaved);
            pdfEngineErr_UnsupportedSpp = new GxText("PDFENGINE_ERR_UNSUPPORTED_SPP",
                                                     "PDFENGINE_ERR_UNSUPPORTED_SPP_EFFECT",
                                                     "PDFENGINE_ERR_UNSUPPORTED_SPP_CAUSE",
                                                     "PDFENGINE_ERR_UNSUPPORTED_SPP_REPAIR",
                                                     PdfDtEngineError.PdfDtErrorCode.cPDFDT_Error_ImageLibUnsupportedSpp);
            pdfEngineErr_UnsupportedBps = new GxText("PDFENGINE_ERR_UNSUPPORTED_BPS",
                                                     "PDFENGINE_ERR_UNSUPPORTED_BPS_EFFECT",
                                                     "PDFENGINE_ERR_UNSUPPORTED_BPS_CAUSE",
                                                     "PDFENGINE_ERR_UNSUPPORTED_BPS_REPAIR",
                                                     PdfDtEngineError.PdfDtErrorCode.cPDFDT_Error_ImageLibUnsupportedBps);
            // The three CorruptPdf entries share all four keys and differ only by error code. A
            // user therefore sees the same texts for the recode failure, the invalid XMP case and
            // the invalid RDF case.
            pdfEngineErr_CorruptPdf_FailureRecode = new GxText("PDFENGINE_ERR_UNSUPPORTED_CORRUPTPDF",
                                                               "PDFENGINE_ERR_UNSUPPORTED_CORRUPTPDF_EFFECT",
                                                               "PDFENGINE_ERR_UNSUPPORTED_CORRUPTPDF_CAUSE",
                                                               "PDFENGINE_ERR_UNSUPPORTED_CORRUPTPDF_REPAIR",
                                                               PdfDtEngineError.PdfDtErrorCode.cPDFDT_Error_PdfLibFailureRecode);
            pdfEngineErr_CorruptPdf_InvalidXmp = new GxText( "PDFENGINE_ERR_UNSUPPORTED_CORRUPTPDF",
                                                             "PDFENGINE_ERR_UNSUPPORTED_CORRUPTPDF_EFFECT",
                                                             "PDFENGINE_ERR_UNSUPPORTED_CORRUPTPDF_CAUSE",
                                                             "PDFENGINE_ERR_UNSUPPORTED_CORRUPTPDF_REPAIR",
                                                                PdfDtEngineError.PdfDtErrorCode.cPDFDT_Error_PdfLibInvalidXmp);
            pdfEngineErr_CorruptPdf_InvalidRdf = new GxText("PDFENGINE_ERR_UNSUPPORTED_CORRUPTPDF",
                                                            "PDFENGINE_ERR_UNSUPPORTED_CORRUPTPDF_EFFECT",
                                                            "PDFENGINE_ERR_UNSUPPORTED_CORRUPTPDF_CAUSE",
                                                            "PDFENGINE_ERR_UNSUPPORTED_CORRUPTPDF_REPAIR",
                                                              PdfDtEngineError.PdfDtErrorCode.cPDFDT_Error_PdfLibInvalidRdf);
            fileSyntaxError = new GxText("PDFENGINE_ERR_FILENAMESYNTAX",
                                         "PDFENGINE_ERR_FILENAMESYNTAX_EFFECT",
                                         "PDFENGINE_ERR_FILENAMESYNTAX_CAUSE",
                                         "PDFENGINE_ERR_FILENAMESYNTAX_REPAIR",
                                         PdfDtEngineError.PdfDtErrorCode.cPDFDT_Error_FileNameSyntax);
            // The effect key is taken from the file name syntax entry, so ToEffectText returns the
            // same text for fileSyntaxError and fileInInputListError. Their main, cause and repair
            // texts come from separate keys.
            fileInInputListError = new GxText("PDFENGINE_ERR_FILEININPUTLIST",
                                              "PDFENGINE_ERR_FILENAMESYNTAX_EFFECT",
                                              "PDFENGINE_ERR_FILEININPUTLIST_CAUSE",
                                              "PDFENGINE_ERR_FILEININPUTLIST_REPAIR",
                                              PdfDtEngineError.PdfDtErrorCode.cPDFDT_Error_FileNameInInputList);
            fileCountLabel = new GxText("LABEL_INPUTFOLDER");
            fileProgressText = new GxText("LABEL_PROGRESSTEXT");
            folderSelectDescription = new GxText("MSG_FOLDERSELECT_DESC");
            webSiteFromLogo = new GxText("WEBSITE_LOGO");
          // Uses the five-key constructor to carry four lookup keys with error code 0. The first
          // and fourth keys are the same, so ToText and ToRepairText return the same string.
          fileOpenDialog = new GxText("MSG_ALL_FILES", "MSG_PDF_FILES", "MSG_IMAGE_FILES", "MSG_ALL_FILES", 0);

            // The remaining one-key entries: task names, time unit names, a cancel question and a
            // compression message.
            taskOthers = new GxText("TASK_OTHERS");
            taskCompress = new GxText("TASK_COMPRESS");
            taskOCR = new GxText("TASK_OCR");
            taskRead = new GxText("TASK_READ");
            taskWrite = new GxText("TASK_WRITE");
            timeHrs = new GxText("TIME_HRS");
            timeMin = new GxText("TIME_MIN");
            timeSec = new GxText("TIME_SEC");
            questionCancel = new GxText("QUESTION_CANCEL");
            msgCompress = new GxText("MSG_COMPRESS");
        }

#region
        /// <summary>
        /// With only a main key, the effect and cause keys are set equal to it, so ToEffectText and
        /// ToCauseText return the same text as ToText. ErrorCode is never assigned here and keeps
        /// its default of 0.
        /// </summary>
        public  GxText(string ID)
        {
            NoTranslation = false;
            this.ID = ID;
            this.IDEffect = ID;
            this.IDCause = ID;
            // The repair key is empty, so ToRepairText resolves an empty key and, unless the table
            // holds a non-empty entry under it, falls back to an empty string.
            this.IDRepair = "";
        }

        /// <summary>
        /// Unlike the one-key form, this leaves the effect and cause keys empty rather than copying
        /// the main key. Only ToText maps to a named entry; the other three methods fall back as an
        /// empty repair key does.
        /// </summary>
        public  GxText(string ID, int errorCode)
        {
            NoTranslation = false;
            this.ID = ID;
            this.IDEffect = "";
            this.IDCause = "";
            this.IDRepair = "";
            ErrorCode = errorCode;
        }

        /// <summary>
        /// Stores the keys as given, with no check. A null key would reach GetString on lookup and
        /// make the resource manager throw ArgumentNullException, unless NoTranslation is set, in
        /// which case the null is returned as is.
        /// </summary>
        public  GxText(string ID, string IDEffect, string IDCause, string IDRepair, int errorCode)
        {
            NoTranslation = false;
            this.ID       = ID;
            this.IDEffect = IDEffect;
            this.IDCause  = IDCause;
            this.IDRepair = IDRepair;
            ErrorCode = errorCode;
        }
        /// <summary>
        /// The four public text methods differ only in which key they hand to ToRawText, so
        /// fallback and NoTranslation behave the same for each.
        /// </summary>
        public string ToText()
        {
            return ToRawText(ID);
        }

        public string ToEffectText()
        {
            return  ToRawText(IDEffect);
        }
        public string ToCauseText()
        {
            return ToRawText(IDCause);
        }
        public string ToRepairText()
        {
            return ToRawText(IDRepair);
        }

        /// <summary>
        /// Resolution order: with NoTranslation set, the key is returned untouched; otherwise the
        /// table is asked, and a null or empty result falls back to the key. Example: if the
        /// current table has no non-empty entry for MSG_GRADE, msgGrade.ToText() returns
        /// "MSG_GRADE", so a missing translation shows up as its key rather than as a blank.
        /// </summary>
        private string ToRawText(string id)
        {
            if (NoTranslation)
            {
                return id;
            }
            string retValue = GetString(id);
            // A missing entry (null) and an entry stored as an empty string are treated alike. An
            // empty string therefore can never be shown through this path unless the key itself is
            // empty.
            if (retValue == null || retValue.Length == 0)
            {
                retValue = id;
            }
            return retValue;
        }
        /// <summary>
        /// ErrorCode has a public setter, unlike the keys. A change made through one of the shared
        /// static instances is therefore seen by every other caller that reads that instance.
        /// </summary>
        public int ErrorCode { get; set; }
        /// <summary>
        /// The keys can be set only in the constructors. An instance's texts are tied to its keys
        /// for its whole lifetime, while the strings they resolve to still follow the current
        /// culture.
        /// </summary>
        public string ID { get; private set; }
        public string IDEffect { get; private set; }
        public string IDCause { get; private set; }
        public string IDRepair { get; private set; }
        /// <summary>
        /// This flag is public and per instance. Because the static entries are shared, setting it
        /// on one of them changes what every caller gets from it until InitializeSystemText
        /// replaces that instance.
        /// </summary>
        public bool NoTranslation { get; set; }
#endregion
#region
        /// <summary>
        /// The static entries have private setters, so only code inside this class assigns them,
        /// and InitializeSystemText is where that happens. All of them are null before it runs.
        /// </summary>
        public static  GxText LViewHeaderNumber            { get; private set; }
        public static  GxText LViewHeaderName              { get; private set; }
        public static  GxText LViewHeaderSize              { get; private set; }
        public static  GxText LViewHeaderLastAccess        { get; private set; }
        public static  GxText LViewHeaderPageCount         { get; private set; }
        public static  GxText LViewHeaderState             { get; private set; }
        public static  GxText LViewHeaderComment           { get; private set; }
        public static  GxText LViewHeaderFolder            { get; private set; }
        public static  GxText guiProductTitle              { get; private set; }
        public static  GxText helplabelInputFolder         { get; private set; }
        public static  GxText helpbuttonStart              { get; private set; }
        public static  GxText helpbuttonOpenPDF            { get; private set; }
        public static  GxText helpbuttonSendEmail          { get; private set; }
        public static  GxText helpbuttonOptions            { get; private set; }
        public static  GxText helpbuttonErrorHelp          { get; private set; }
        public static  GxText helpbuttonExit               { get; private set; }
        public static  GxText helpbuttonExit2              { get; private set; }
        public static  GxText helpbuttonBrowse             { get; private set; }
        public static  GxText helptextBoxTargetFile        { get; private set; }
        public static  GxText helpbuttonFileSelect         { get; private set; }
        public static  GxText helpbuttonFolderSelect       { get; private set; }
        public static  GxText helpbuttonPredefinedFolderSelect{ get; private set; }


        public static  GxText helpbuttonMoveUp             { get; private set; }
        public static  GxText helpbuttonMoveDown           { get; private set; }
        public static  GxText helpbuttonDelete             { get; private set; }
        public static  GxText helpbuttonInfo               { get; private set; }
        public static  GxText helpbuttonHelp               { get; private set; }
        public static  GxText helpbuttonHelpDlg            { get; private set; }
        public static  GxText helpbuttonAllChecked         { get; private set; }
        public static  GxText helpbuttonAllUnChecked       { get; private set; }
        public static  GxText helplistViewFileNames        { get; private set; }
        public static  GxText helplabelTimeDuration        { get; private set; }
        public static  GxText helplabelSizeInput           { get; private set; }
        public static  GxText helplabelCountInput          { get; private set; }
        public static  GxText helplabelSizeOutput          { get; private set; }
        public static  GxText helplabelCompressionResult   { get; private set; }
        public static  GxText helpbuttonLicenseKey         { get; private set; }

        public static  GxText helpcheckBoxInfo             { get; private set; }
        public static  GxText msgStart                     { get; private set; }
        public static  GxText msgFileSelected              { get; private set; }
        public static  GxText msgFolderSelected            { get; private set; }
        public static  GxText msgEntryMovedUp              { get; private set; }
        public static  GxText msgEntryMovedDown            { get; private set; }
        public static  GxText msgEntryMovedBottom          { get; private set; }
        public static  GxText msgEntryMovedTop             { get; private set; }
        public static  GxText msgEntryDeleted              { get; private set; }
        public static  GxText msgConversionStarted         { get; private set; }
        public static  GxText msgSuccess                   { get; private set; }
        public static  GxText msgGrade                     { get; private set; }
        public static  GxText msgInput                     { get; private set; }
        public static  GxText msgOutput                    { get; private set; }
        public static  GxText wrnFileIcon                  { get; private set; }
        public static  GxText wrnOperationCancelled        { get; private set; }
        public static  GxText errNoPDF                     { get; private set; }
        public static  GxText msgDBPDFSelected             { get; private set; }
        public static  GxText msgDBExistQuestion           { get; private set; }
        public static  GxText errDBNoFile                  { get; private set; }
        public static  GxText errDBWrongExtension          { get; private set; }
        public static  GxText errDBFolderNotExist          { get; private set; }
        public static  GxText errDBNoAccess                { get; private set; }
        public static  GxText errDBCannotCreateOutputDir   { get; private set; }
        public static  GxText errDBCannotCreateOutputFile  { get; private set; }
        public static  GxText errDBCannotDeleteOutputFile  { get; private set; }
        public static  GxText errMapiSend                  { get; private set; }
        public static  GxText errEmptyFileList             { get; private set; }
        public static  GxText cboxNone                     { get; private set; }
        public static  GxText cboxGerman                   { get; private set; }
        public static  GxText cboxGermanNew                { get; private set; }
        public static  GxText cboxEnglish                  { get; private set; }
        public static  GxText cboxSpanish                  { get; private set; }
        public static  GxText cboxPortuguese               { get; private set; }
        public static  GxText cboxPortugueseBrazil         { get; private set; }
        public static  GxText cboxFrench                   { get; private set; }
#endregion
#region
        /// <summary>
        /// Each engine error entry carries an ErrorCode taken from the
        /// PdfDtEngineError.PdfDtErrorCode constants. Nothing in this class maps a code back to its
        /// entry, so a caller that has only a code must pick the matching property itself.
        /// </summary>
        public static  GxText pdfEngineErr_Fatal                         { get; private set; }
        public static  GxText pdfEngineErr_InvalidParameter              { get; private set; }
        public static  GxText pdfEngineErr_OCR                           { get; private set; }
        public static  GxText pdfEngineErr_ReadFile                      { get; private set; }
        public static  GxText pdfEngineErr_WriteFile                     { get; private set; }
        /// <summary>
        /// pdfEngineErr_UnsupportedFile and pdfEngineErr_UnsupportedFiletype resolve to the same
        /// texts and are distinguished only by ErrorCode.
        /// </summary>
        public static  GxText pdfEngineErr_UnsupportedFile               { get; private set; }
        public static  GxText pdfEngineErr_UnsupportedFiletype           { get; private set; }
        public static  GxText pdfEngineErr_UnsupportedImage              { get; private set; }
        public static  GxText pdfEngineErr_InvalidIccProfile             { get; private set; }
        public static  GxText pdfEngineErr_UnsupportedColorspace         { get; private set; }
        public static  GxText pdfEngineErr_UnsupportedTiling             { get; private set; }
        public static  GxText pdfEngineErr_UnsupportedCompression        { get; private set; }
        public static  GxText pdfEngineErr_UnsupportedNonInterleaved     { get; private set; }
        public static  GxText pdfEngineErr_UnsupportedSpp                { get; private set; }
        public static  GxText pdfEngineErr_UnsupportedBps                { get; private set; }
        /// <summary>
        /// The three CorruptPdf entries also share their texts; reading ErrorCode is the only way
        /// to tell the recode, XMP and RDF cases apart.
        /// </summary>
        public static  GxText pdfEngineErr_CorruptPdf_FailureRecode      { get; private set; }
        public static  GxText pdfEngineErr_CorruptPdf_InvalidXmp         { get; private set; }
        public static  GxText pdfEngineErr_CorruptPdf_InvalidRdf         { get; private set; }

        public static  GxText fileCountLabel                  { get; private set; }
        public static  GxText fileSyntaxError                 { get; private set; }
        public static  GxText folderSelectDescription         { get; private set; }
        /// <summary>
        /// fileOpenDialog keeps its four keys in the main, effect, cause and repair slots, so
        /// reading all of them takes the four To...Text calls, with ToText and ToRepairText giving
        /// the same text.
        /// </summary>
        public static  GxText fileOpenDialog                  { get; private set; }
        public static  GxText fileProgressText                { get; private set; }
        public static  GxText fileInInputListError            { get; private set; }
        public static  GxText webSiteFromLogo                 { get; private set; }
        public static  GxText taskOthers                      { get; private set; }
        public static  GxText taskCompress                    { get; private set; }
        public static  GxText taskOCR                         { get; private set; }
        public static  GxText taskRead                        { get; private set; }
        public static  GxText taskWrite                       { get; private set; }
        public static  GxText timeHrs                         { get; private set; }
        public static  GxText timeMin                         { get; private set; }
        public static  GxText timeSec                         { get; private set; }
        public static  GxText questionCancel                  { get; private set; }
        /// <summary>
        /// msgCompress is the last entry assigned in InitializeSystemText; being a one-key entry,
        /// its effect and cause texts equal its main text.
        /// </summary>
        public static  GxText msgCompress                     { get; private set; }
        public static  GxText msgEmailBody                    { get; private set; }
        /// <summary>
        /// errEncryption and errEncryptionProg are declared last but are assigned among the
        /// messages in InitializeSystemText. They are one-key entries, so their effect and cause
        /// texts repeat the main text and their error code is 0.
        /// </summary>
        public static  GxText errEncryption                   { get; private set; }
        public static  GxText errEncryptionProg               { get; private set; }
        #endregion
    }
}
