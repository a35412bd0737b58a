/*
 * Collects the source files for a conversion: paths given as files or folders are checked,
 * filtered by extension and folder access, deduplicated and stored in Files as FileBase entries,
 * each with a rising id and a page count from the delegate passed to the constructor. Every entry
 * carries an Active flag; the active counts, sizes, names and the active-to-full index mapping
 * built by Consolidate look only at active entries. ResultFile must be set before items are added,
 * since its target name is kept out of the list. Output names are derived from the first active
 * file, and some failures also set ErrorText besides returning false.
 */
using System;
using System.IO;
using System.Collections.Generic;
using log4net;
using System.Reflection;

namespace SolbeRia.PdfDt
{
    public class Input
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Called once for each newly added file to get its page count; only the second constructor
        /// sets it.
        /// </summary>
        private PageCountDelegate _getPageCount;


        /// <summary>
        /// Leaves Files, the extension list and the page count delegate unset; the count and size
        /// methods then return 0, but most other members expect Files to exist.
        /// </summary>
        public Input()
        {
            ResultFile = null;
        }

        public List<string> GetFolderNames(int maxCount)
        {
            return _folderQueue.GetNames(maxCount);
        }

        public void SetPredefinedFolder(string folderName)
        {
            _folderQueue.Add(folderName);
        }

        public int GetFileCount()
        {
            if (Files == null)
            {
                return 0;
            }
            return Files.Count;
        }

        public int GetActiveFileCount()
        {
            if (Files == null)
            {
                return 0;
            }

            int count = 0;
            for (int i = 0; i < Files.Count; i++)
            {
                FileBase fileBase = Files[i];
                if (fileBase.Active)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Sums the Size of active entries in a long, so large totals do not overflow an int.
        /// </summary>
        public long GetActiveFileSize()
        {
            if (Files == null)
            {
                return 0;
            }

            long size = 0;
            for (int i = 0; i < Files.Count; i++)
            {
                FileBase fileBase = Files[i];
                if (fileBase.Active)
                {
                    size += fileBase.Size;
                }
            }
            return size;
        }

        /// <summary>
        /// Joins Path and Name with a backslash; an index outside the list gives "".
        /// </summary>
        public string GetFileName(int index)
        {
            string fileName = "";

            if (index >= 0 && index < Files.Count)
            {
                fileName = Files[index].Path + @"\" + Files[index].Name;
            }

            return fileName;
        }

        /// <summary>
        /// Removes the entry whose FullName equals fileName exactly (case-sensitive), returns it
        /// and remembers it together with its old position; error becomes 2 if Remove throws.
        /// </summary>
        public FileBase RemoveFileFromList(string fileName, out int error)
        {
            error = 0;
            int index = 0;
            foreach (FileBase f in Files)
            {
                if (f.FullName == fileName)
                {
                    try
                    {
                        // Changing Files inside the foreach works here only because the method
                        // returns right after, before the enumerator moves on.
                        Files.Remove(f);
                    }
                    catch (Exception)
                    {
                        error = 2;
                    }
                    _removedfileBase = f;
                    _removedfileIndex = index;
                    return f;
                }
                index++;
            }
            // When nothing matched, a remembered entry whose name differs from fileName is put
            // back at its old index and forgotten; this also restores an entry parked by
            // ProcessDirectory. Example: after X was removed from index 2, a call for a name not
            // in the list reinserts X at index 2.
            if (_removedfileBase != null)
            {
                if (_removedfileBase.FullName != fileName)
                {
                    Files.Insert(_removedfileIndex, _removedfileBase);
                    _removedfileBase = null;
                }
            }
            return null;
        }

        /// <summary>
        /// Exact, case-sensitive match on FullName, unlike the case-insensitive IsInActiveList.
        /// </summary>
        private bool CheckFileListForEntry(string fileName)
        {
            foreach (FileBase fileBase in Files)
            {
                if (fileBase.FullName == fileName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// ids is parsed with Convert.ToInt32, so non-numeric text throws FormatException and null
        /// reads as id 0; an id not in the list gives false.
        /// </summary>
        public bool GetActiveState(string ids)
        {
            int id = Convert.ToInt32(ids);
            foreach (FileBase fb in Files)
            {
                if (fb.Id == id)
                {
                    return fb.Active;
                }
            }
            return false;
        }

        public List<string> SupportedExtensionList { get; set; }

        /// <summary>
        /// The entry last taken out of Files and the index it had, used to put it back later.
        /// </summary>
        private FileBase _removedfileBase;
        private int _removedfileIndex;

        /// <summary>
        /// Extensions are stored lower-case with a leading dot; their order defines the index
        /// GetExtensionIndex returns.
        /// </summary>
        public Input(PageCountDelegate pageCount)
        {
            _getPageCount = pageCount;
            Folder = "";
            Files = new List<FileBase>();
            SupportedExtensionList = new List<string>();
            SupportedExtensionList.Add(".pdf");
            SupportedExtensionList.Add(".jpg");
            SupportedExtensionList.Add(".bmp");
            SupportedExtensionList.Add(".jpeg");
            SupportedExtensionList.Add(".tif");
            SupportedExtensionList.Add(".tiff");
            SupportedExtensionList.Add(".ppm");
            SupportedExtensionList.Add(".pgm");
            SupportedExtensions = "";
            // Builds a semicolon-separated wildcard filter "*.pdf;*.jpg;*.bmp;..." where only the
            // first item has no leading semicolon.
            foreach (string s in SupportedExtensionList)
            {
                string ses = (SupportedExtensions.Length > 0 ? ";*" : "*") + s;
                SupportedExtensions += ses;
            }
        }

        /// <summary>
        /// Highest id in Files, or 0 when the list is empty, so new ids start at 1.
        /// </summary>
        private int GetMaxID()
        {
            int id = 0;
            foreach (FileBase fileBase in Files)
            {
                if (fileBase.Id > id)
                {
                    id = fileBase.Id;
                }
            }
            return id;
        }

        public string Folder { get; set; }

        public List<FileBase> Files { get; set; }

        /// <summary>
        /// Records folders that were scanned or predefined; GetFolderNames reads them back.
        /// </summary>
        private FolderQueue _folderQueue = new FolderQueue();

        /// <summary>
        /// Since ids come from GetMaxID, numbering restarts at 1 afterwards; the folder queue and
        /// the remembered removed entry are not reset.
        /// </summary>
        public void Clear()
        {
            Folder = "";
            Files.Clear();
        }

        public bool AddItem(string arg)
        {
            return AddItemInternal(arg);
        }

        /// <summary>
        /// True when at least one path added something; an empty array gives false.
        /// </summary>
        public bool AddItems(string[] args)
        {
            bool result = true;
            int success = 0;

            foreach (string entry in args)
            {
                if (AddItemInternal(entry))
                {
                    success++;
                }
            }
            result = success > 0;
            return result;
        }

        public bool AddItems(List<string> args)
        {
            bool result = true;
            int success = 0;

            foreach (string entry in args)
            {
                if (AddItemInternal(entry))
                {
                    success++;
                }
            }
            result = success > 0;
            return result;
        }

        /// <summary>
        /// A path is tried as a file first, then as a folder; a path that is neither gives false.
        /// Any exception is caught, stored as an untranslated ErrorText with its message, and gives
        /// false.
        /// </summary>
        private bool AddItemInternal(string path)
        {
            bool result = true;
            try
            {
                int success = 0;
                if (File.Exists(path))
                {
                    if (ProcessFile(path))
                    {
                        success++;
                    }
                }
                else
                {
                    if (Directory.Exists(path))
                    {
                        if (ProcessDirectory(path))
                        {
                            success++;
                        }
                    }
                }
                result = success > 0;
            }
            catch (Exception ex)
            {
                result = false;
                ErrorText = new GxText(ex.Message);
                ErrorText.NoTranslation = true;
            }
            return result;
        }

        /// <summary>
        /// Rejects the result target itself, unsupported extensions (compared lower-cased) and
        /// files whose folder is not readable. A file already in the list counts as success without
        /// a second entry. On success Folder becomes the file's directory.
        /// </summary>
        private bool ProcessFile(string fileName)
        {
            bool result = true;

            if (ResultFile.TargetFileName == fileName) 
            {
                return false;
            }

            if (!SupportedExtensionList.Contains(Path.GetExtension(fileName).ToLower()))
            {
                return false;
            }

            if (!CheckAccessFile(fileName))
            {
                return false;
            }

            if(CheckFileListForEntry(fileName))
            {
                return true;
            }
            int maxId = GetMaxID() + 1;
            Folder = Path.GetDirectoryName(fileName);
            int pageCount = _getPageCount(fileName);
            FileBase fileBase = new FileBase(maxId, fileName, GetExtensionIndexFromFile(fileName),pageCount);
            Files.Add(fileBase);
            return result;
        }

        /// <summary>
        /// Scans only the top level of the folder, giving each new supported file the next id from
        /// max + 1 on. A file equal to the result target is not added but parked as the removed
        /// entry at the position it would have taken, so RemoveFileFromList can restore it later.
        /// Returns true even when nothing was added.
        /// </summary>
        private bool ProcessDirectory(string folderName)
        {
            bool result = true;

            if (!CheckAccessFolder(folderName))
            {
                return false;
            }

            int maxId = GetMaxID() + 1;
            int index = Files.Count;
            Folder = folderName;

            string[] fileNames = Directory.GetFiles(folderName, "*.*", SearchOption.TopDirectoryOnly);
            foreach (string fileName in fileNames)
            {
                if (SupportedExtensionList.Contains(Path.GetExtension(fileName).ToLower()))
                {
                    if (CheckFileListForEntry(fileName))
                    {
                        continue;
                    }
                    int pageCount = _getPageCount(fileName);
                    FileBase fileBase = new FileBase(maxId++, fileName, GetExtensionIndexFromFile(fileName),pageCount);
                    if (ResultFile.TargetFileName == fileName) 
                    {
                        _removedfileBase = fileBase;
                        _removedfileIndex = index;
                    }
                    else
                    {
                        Files.Add(fileBase);
                        index++;
                    }
                }
            }
            // Only folders that passed the access check reach the queue.
            _folderQueue.Add(folderName);
            return result;
        }

        /// <summary>
        /// Turns a position among active files into a position in Files using the mapping from the
        /// last Consolidate call. Example: Active flags false, true, true give the mapping [1, 2],
        /// so active index 1 maps to 2. Without a mapping or with an out-of-range index it returns
        /// 0.
        /// </summary>
        public int MapFileNameIndexFromActive2FullList(int activeIndex)
        {
            int index = 0;
            if ((_fileListMapping != null) && (activeIndex >= 0) && (activeIndex < _fileListMapping.Count))
            {
                index = _fileListMapping[activeIndex];
            }
            return index;
        }

        private List<int> _fileListMapping;

        /// <summary>
        /// Snapshots which entries are active; after Active flags or the list change the mapping
        /// stays stale until this runs again.
        /// </summary>
        public void Consolidate()
        {
            _fileListMapping = GetActiveFileNameMapping();
        }

        /// <summary>
        /// Case-insensitive match on FullName, active entries only.
        /// </summary>
        public bool IsInActiveList(string filename)
        {
            for (int i = 0; i < Files.Count; i++)
            {
                FileBase fileBase = Files[i];
                if (fileBase.Active)
                {
                    if (String.Compare(fileBase.FullName, filename, true) == 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        } 

        private List<int> GetActiveFileNameMapping()
        {
            List<int> lst = new List<int>();
            for (int i = 0; i < Files.Count; i++)
            {
                FileBase fileBase = Files[i];
                if (fileBase.Active)
                {
                    lst.Add(i);
                }
            }
            return lst;
        }

        public List<FileBase> GetFiles()
        {
            return Files;
        }

        public int GetFilesCount()
        {
            return Files.Count;
        }

        public string GetFilesCountS()
        {
            return Files.Count.ToString();
        }

        /// <summary>
        /// Bare names of all entries, active or not; GetActiveFileNames returns full paths instead.
        /// </summary>
        public List<string> GetFileNames()
        {
            //get current filelist
            List<string> files = new List<string>();
            for (int i = 0; i < Files.Count; i++)
            {
                FileBase fileBase = Files[i];
                files.Add(fileBase.Name);
            }
            return files;
        }

        public List<string> GetActiveFileNames()
        {
            //get current filelist
            List<string> files = new List<string>();
            for (int i = 0; i < Files.Count; i++)
            {
                FileBase fileBase = Files[i];
                if (fileBase.Active)
                {
                    files.Add(fileBase.FullName);
                }
            }
            return files;
        }

        /// <summary>
        /// itemTag must be a FileBase; returns true only when the flag actually changed.
        /// </summary>
        public bool SetFileObjectActive(Object itemTag, bool active)
        {
            bool result = false;
            FileBase fileBase = (FileBase)itemTag;
            result = fileBase.Active == active ? false : true;
            fileBase.Active = active;
            return result;
        }


        /// <summary>
        /// Replaces the entry at itemIndex with itemTag, which must be a FileBase; indexes at or
        /// past the end are ignored.
        /// </summary>
        public void SetFileObject(int itemIndex, Object itemTag)
        {
            if (itemIndex >= Files.Count)
            {
                return;
            }

            FileBase fileBaseNew = (FileBase)itemTag;
            Files[itemIndex] = fileBaseNew;
        }

        public void SetCompressedFileSize(int fileIndex, long fileSize)
        {
            FileBase fileBase = Files[fileIndex];
            fileBase.CompressedSize = fileSize;
        }

        /// <summary>
        /// Fails for an empty file name part or a missing or non-.pdf extension (case-insensitive).
        /// An existing file still passes, with the existence question message and yesnoQuestion
        /// set. Example: an existing "out.PDF" gives true, msgDBExistQuestion and yesnoQuestion
        /// true.
        /// </summary>
        public bool CheckTargetFileName(string fileName, out GxText message, out bool yesnoQuestion)
        {
            bool result = true;
            message = GxText.msgDBPDFSelected;
            yesnoQuestion = false;
            bool fileExist = File.Exists(fileName);
            if (Path.GetFileNameWithoutExtension(fileName) == string.Empty)
            {
                message = GxText.errDBNoFile;
                result = false;
            }
            else if (!Path.HasExtension(fileName) || Path.GetExtension(fileName).ToLower() != ".pdf")
            {
                message = GxText.errDBWrongExtension;
                result = false;
            }
            else if (fileExist)
            {
                message = GxText.msgDBExistQuestion;
                yesnoQuestion = true;
                result = true;
            }
            return result;
        }

        /// <summary>
        /// An empty name returns false without setting ErrorText; a missing folder sets
        /// errDBFolderNotExist.
        /// </summary>
        public bool CheckExistFolder(string folderName)
        {
            bool result = true;
            if (folderName.Length == 0)
            {
                result = false;
            }
            else if (!Directory.Exists(folderName))
            {
                ErrorText = GxText.errDBFolderNotExist;
                result = false;
            }
            return result;
        }

        public string GetFolderName(string fileName)
        {
            return Path.GetDirectoryName(fileName);
        }

        /// <summary>
        /// Any exception from CreateDirectory gives false; a folder that already exists counts as
        /// success.
        /// </summary>
        public bool CreateFolder(string folderName)
        {
            bool result = true;

            try
            {
                Directory.CreateDirectory(folderName);
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        private bool CheckExistFile(string fileName)
        {
            bool result = true;
            if (fileName.Length == 0)
            {
                result = false;
            }
            else if (!File.Exists(fileName))
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// True when the file exists, with the existence question message; otherwise false with
        /// msgDBPDFSelected.
        /// </summary>
        public bool CheckExistFile(string fileName, out GxText message)
        {
            message = GxText.msgDBPDFSelected;
            bool result = File.Exists(fileName);
            if (result)
            {
                message = GxText.msgDBExistQuestion;
            }
            return result;
        }

        /// <summary>
        /// Probes access by listing *.bmp files in the folder; the listing is discarded and only
        /// whether it throws matters. A failure is logged and sets errDBNoAccess.
        /// </summary>
        public bool CheckAccessFolder(string folderName)
        {
            bool result = true;
            try
            {
                string[] files = Directory.GetFiles(folderName, "*.bmp");
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                ErrorText = GxText.errDBNoAccess;
                result = false;
            }
            return result;
        }

        /// <summary>
        /// The local Folder hides the Folder property, which stays unchanged here. A missing folder
        /// gives false; reading the folder's access control counts as readable, as does an
        /// UnauthorizedAccessException whose message contains "read-only".
        /// </summary>
        private bool CheckAccessFile(string fileName)
        {
            string Folder = Path.GetDirectoryName(fileName);
            bool Read = false;

            DirectoryInfo DInfo = new DirectoryInfo(Folder);
            if (DInfo.Exists == true)
            {
                try
                {
                    DInfo.GetAccessControl();
                    Read = true;
                }
                catch (UnauthorizedAccessException Exp)
                {
                    if (Exp.Message.Contains("read-only"))
                        Read = true;
                    else
                        Read = false;
                }
                catch (PlatformNotSupportedException)
                {
                    // Mono has no access control lists: the folder exists, so it counts as readable.
                    Read = true;
                }
            }
            return Read;
        }

        public int GetExtensionIndexFromFile(string fname)
        {
            string ext = Path.GetExtension(fname);
            int index = GetExtensionIndex(ext);
            return index;
        }

        /// <summary>
        /// Position of the lower-cased extension in SupportedExtensionList; an unknown extension
        /// also gives 0, the same as ".pdf".
        /// </summary>
        private int GetExtensionIndex(string extension)
        {
            int index = 0;
            extension = extension.ToLower();
            foreach (string s in SupportedExtensionList)
            {
                if (s == extension)
                {
                    return index;
                }
                index++;
            }
            return 0;
        }

        public string SupportedExtensions { get; set; }
        public GxText ErrorText { get; set; }
        public ResultFile ResultFile { get; set; }

        /// <summary>
        /// Derives an output name from the first active file only. While that name is itself an
        /// active input the rule is applied again: with a.pdf and a.o.pdf both active, a.o.pdf is
        /// taken, so the result is a.o.o.pdf. name is replaced and true returned only when the
        /// result differs ignoring case.
        /// </summary>
        public bool ShowNewOutputFilename(ref string name)
        {
            bool retval = false;
            string newname;
            for (int i = 0; i < Files.Count; i++)
            {
                FileBase fileBase = Files[i];
                if (fileBase.Active)
                {
                    newname = BuildOutputFilename(fileBase);
                    //is filename already consumed in filelist?
                    while (IsInActiveList(newname))
                    {
                        newname = BuildOutputFilename(newname);
                    }
                    if (String.Compare(name, newname, true) != 0)
                    {
                        name = newname;
                        retval = true;
                    }
                    break;
                }
            }
            return retval;
        }

        /// <summary>
        /// Uses the first active entry; "" when none is active.
        /// </summary>
        public string BuildOutputFilename()
        {
            for (int i = 0; i < Files.Count; i++)
            {
                FileBase fileBase = Files[i];
                if (fileBase.Active)
                {
                    return BuildOutputFilename(fileBase);
                }
            }
            return "";
        }

        public string BuildOutputFilename(Object itemTag)
        {
            if (itemTag == null)
            {
                return "";
            }
            FileBase fileBase = (FileBase)itemTag;
            return BuildOutputFilename(fileBase);
        }

        private string BuildOutputFilename(FileBase fileBase)
        {
            if (fileBase == null)
            {
                return "";
            }
            return BuildOutputFilename(fileBase.FullName);
        }

        /// <summary>
        /// A .pdf input (any case) gets ".o.pdf", anything else ".pdf", in the same folder.
        /// Example: C:\scan\page.tif gives C:\scan\page.pdf, C:\scan\doc.PDF gives
        /// C:\scan\doc.o.pdf.
        /// </summary>
        private string BuildOutputFilename(string fullname)
        {
            if (fullname == null || fullname.Length == 0)
            {
                return "";
            }
            string filename = "";
            string ext = Path.GetExtension(fullname);
            string targetext = (String.Compare(ext, @".pdf", true) == 0) ? @".o.pdf" : @".pdf";
            filename = Path.GetDirectoryName(fullname) + @"\";
            filename += Path.GetFileNameWithoutExtension(fullname);
            filename += targetext;
            return filename;
        } 
    }
}
