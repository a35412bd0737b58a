/*
 * Builds and later deletes the output path for a result. CreateFileName resets IsValid and asks
 * the overridable RawCreateFileName for the path. GetDefaultTargetFileName joins GetFolder with
 * fileName. RemoveTargetFile deletes that file and then calls RawRemoveTargetFile.
 * TemporaryResultFile places the file in a new random folder under the temp path and removes that
 * folder afterwards. SolidResultFile uses the caller's name or else the personal documents folder.
 * IsValid carries failure from one step to the next.
 */
using System;
using System.IO;
using log4net;
using System.Reflection;
using SolbeRia.PdfDt.Resources;

namespace SolbeRia.PdfDt
{
    public class ResultFile
    {
        public string TargetFileName
        {
            get { return this.targetFile; }
            set { this.targetFile = value; }
        }
        /// <summary>
        /// Name part of every default path; only GetDefaultTargetFileName reads it.
        /// </summary>
        protected string fileName = Strings.DEFAULT_TARGET_NAME;
        private string targetFile = "";
        
        /// <summary>
        /// Static, so a single logger named after ResultFile is shared by all subclasses.
        /// </summary>
        protected static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


        //////////////////////////////////////////////////////////////////////
        // constructors and finalizers
        //////////////////////////////////////////////////////////////////////
        public ResultFile()
        {
            this.IsValid = true;
        }


        //////////////////////////////////////////////////////////////////////
        // member functions
        //////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Properties
        /// </summary>
        ///
        public bool IsValid { get; set; }

        /// <summary>
        /// Overridable functions
        /// </summary>
        protected virtual string GetFolder() { return ""; }
        protected virtual void RawRemoveTargetFile() { }
        /// <summary>
        /// By default the given name becomes the path unchanged.
        /// </summary>
        protected virtual string RawCreateFileName(string defaultName) { return defaultName; }


        /// <summary>
        /// Virtual function
        /// </summary>
        public virtual bool CreateFileName(string defaultName)
        {
            // Reset first so a failure from an earlier call does not stick;
            // GetDefaultTargetFileName may set it false again during RawCreateFileName.
            this.IsValid = true;
            this.targetFile = RawCreateFileName(defaultName);
            return IsValid;
        }
        protected string GetDefaultTargetFileName()
        {
            try
            {
                string targetDir = "";
                // Cleared before GetFolder runs, so if GetFolder or Path.Combine throws, the
                // method returns an empty string with IsValid false.
                this.targetFile = "";
                targetDir = GetFolder();
                // Only builds the string; the folder is not created here.
                this.targetFile = Path.Combine(targetDir, fileName);

                string infoTxt = string.Format(" output file = {0}", this.targetFile);
                log.Info(infoTxt);
                this.IsValid = true;
            }
            catch (Exception e)
            {
                string infoTxt = string.Format(" creating output file name failed: {0}", e.Message);
                log.Error(infoTxt);
                this.IsValid = false;
            }
            return targetFile;
        }
        public virtual bool RemoveTargetFile()
        {
            try
            {
                // Skipped once path creation or an earlier removal failed. File.Delete does not
                // throw for a missing file. RawRemoveTargetFile runs only if the delete did not
                // throw.
                if (this.IsValid)
                {
                    File.Delete(this.targetFile);
                    RawRemoveTargetFile();
                }
            }
            catch (Exception e)
            {
                string infoTxt = string.Format(" removing output file {0} failed:", targetFile);
                log.Error(infoTxt);
                log.Error(e.Message);
                // Once false, later RemoveTargetFile calls delete nothing until CreateFileName
                // resets the flag.
                this.IsValid = false;
            }
            return this.IsValid;
        }

    }


    public class TemporaryResultFile : ResultFile
    {
        /// <summary>
        /// Written by GetFolder and read by RawRemoveTargetFile, so removal targets the folder
        /// chosen by the last name creation.
        /// </summary>
        private string targetFolder = "";

        //////////////////////////////////////////////////////////////////////
        // constructors and finalizers
        //////////////////////////////////////////////////////////////////////
        public TemporaryResultFile()
        {
        }


        //////////////////////////////////////////////////////////////////////
        // member functions
        //////////////////////////////////////////////////////////////////////
        protected override string RawCreateFileName(string defaultName)
        {
            return GetDefaultTargetFileName();
        }
        protected override string GetFolder() 
        { 
            // Each call picks a different folder, replacing the one stored before.
            targetFolder = GetTemporaryDirectory();
            return targetFolder;
        }
        private string GetTemporaryDirectory() 
        {
            // GetRandomFileName only returns a random name and touches no disk, so the folder is
            // created here for the result file to be written into.
            string tempDirectory = Path.GetRandomFileName();
            string tempFullPath = Path.Combine(Path.GetTempPath(), tempDirectory);
            Directory.CreateDirectory(tempFullPath);
            return tempFullPath;
        }

        /// <summary>
        /// Directory.Delete without recursion removes only an empty folder, which is why it runs
        /// after the file itself is deleted.
        /// </summary>
        protected override void RawRemoveTargetFile() { Directory.Delete(this.targetFolder); }

    }

    public class SolidResultFile : ResultFile
    {
        //////////////////////////////////////////////////////////////////////
        // constructors and finalizers
        //////////////////////////////////////////////////////////////////////
        public SolidResultFile()
        {
        }


        //////////////////////////////////////////////////////////////////////
        // member functions
        //////////////////////////////////////////////////////////////////////
        protected override string RawCreateFileName(string defaultName)
        {
            // A null or empty name falls back to the documents folder plus the default name; any
            // other name is used as the full path.
            if (defaultName == null || defaultName.Length == 0)
            {
                return GetDefaultTargetFileName();
            }
            else
            {
                return defaultName;
            }
        }
        protected override string GetFolder() { return Environment.GetFolderPath(Environment.SpecialFolder.Personal); }


    }

}
