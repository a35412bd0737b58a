/*
 * Exercises the program's data model directly, without any window: a DataBase on the default
 * engine with a SolidResultFile, its list of input files and folders, the checks on a target name,
 * target creation and deletion through an Oracle, conversion and its error texts, the FileBase
 * columns and the FolderQueue. Every test writes its inputs into a new folder from TestFiles, so
 * it sees only the files it made itself. Oracle answers come from the Answer stub, which also
 * counts how often it was asked, so a test can tell whether a call asked at all.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using SolbeRia.PdfDt;
using Xunit;

namespace SolbeRia.Tests
{
    public class ModelTests
    {
        /// <summary>
        /// Stub oracle that returns the fixed Result on each Ask and counts the calls in Asked.
        /// </summary>
        class Answer : Oracle
        {
            public QREsult Result;
            public int Asked;
            public override QREsult Ask() { Asked++; return Result; }
        }

        static DataBase NewDataBase()
        {
            // EngineType is static, so setting it here gives each test the default engine whatever
            // ran before it.
            PdfDtFactory.EngineType = PdfDtFactory.EngineTypes.DefaultEngine;
            DataBase db = new DataBase();
            // With a SolidResultFile the tests can set TargetFileName directly.
            db.Input.ResultFile = new SolidResultFile();
            return db;
        }

        [Fact]
        public void AddingAFolderTakesTheSupportedFilesButNotTheTarget()
        {
            string dir = TestFiles.NewFolder();
            // Six files of 100 bytes each: three of supported types (the JPG with an upper-case
            // extension), two unsupported ones and the one that is made the target.
            foreach (string name in new[] { "a.pdf", "b.JPG", "c.tiff", "d.txt", "e.doc", "target.pdf" })
                TestFiles.Write(dir, name, 100);
            DataBase db = NewDataBase();
            db.Input.ResultFile.TargetFileName = Path.Combine(dir, "target.pdf");

            // Adding the folder takes a.pdf, b.JPG and c.tiff only: the text and Word files are
            // skipped, and so is target.pdf because it is the result file's target. The active
            // size is then 3 × 100 = 300 bytes, and the folder is recorded once.
            Assert.True(db.Input.AddItem(dir));
            Assert.Equal(new[] { "a.pdf", "b.JPG", "c.tiff" }, db.Input.GetFileNames().OrderBy(n => n));
            Assert.Equal(new[] { dir }, db.Input.GetFolderNames(6));
            Assert.Equal(300, db.Input.GetActiveFileSize());
            // The upper-case .JPG is still recognized, with extension index 1.
            Assert.Equal(1, db.Input.Files.Single(f => f.Name == "b.JPG").ExtensionIndex);

            // Adding the same folder again still reports true but adds no duplicates; single paths
            // that are the target, missing or of an unsupported type are refused with false and
            // leave the count at 3.
            Assert.True(db.Input.AddItem(dir));
            Assert.Equal(3, db.Input.GetFileCount());
            Assert.False(db.Input.AddItem(Path.Combine(dir, "target.pdf")));
            Assert.False(db.Input.AddItem(Path.Combine(dir, "missing")));
            Assert.False(db.Input.AddItem(Path.Combine(dir, "d.txt")));
            Assert.Equal(3, db.Input.GetFileCount());
        }

        [Fact]
        public void MoveAndDeleteReturnTheNewIndex()
        {
            string dir = TestFiles.NewFolder();
            DataBase db = NewDataBase();
            db.Input.AddItems(new[] { "1.pdf", "2.pdf", "3.pdf" }.Select(n => TestFiles.Write(dir, n, 10)).ToArray());
            int[] ids = db.Input.Files.Select(f => f.Id).ToArray();

            // MoveUp and MoveDown return the entry's new index, or -1 when it is already at the
            // edge: 2.pdf moves from 1 to 0, then 1.pdf from 1 down to 2, where a second MoveDown
            // fails.
            Assert.Equal(-1, db.MoveUp(ids[0]));
            Assert.Equal(0, db.MoveUp(ids[1]));
            Assert.Equal(new[] { "2.pdf", "1.pdf", "3.pdf" }, db.Input.GetFileNames());
            Assert.Equal(2, db.MoveDown(ids[0]));
            Assert.Equal(-1, db.MoveDown(ids[0]));
            Assert.Equal(new[] { "2.pdf", "3.pdf", "1.pdf" }, db.Input.GetFileNames());
            // The expected results fit the index left for selection: removing the last of three
            // entries gives 1, removing the first of two gives 0, and an id no longer in the list
            // gives -1.
            Assert.Equal(1, db.DeleteEntry(ids[0]));
            Assert.Equal(0, db.DeleteEntry(ids[1]));
            Assert.Equal(-1, db.DeleteEntry(ids[1]));
            Assert.Equal(new[] { "3.pdf" }, db.Input.GetFileNames());
        }

        /// <summary>
        /// Each kind of name has its own code: a full path ending in upper-case .PDF gets 0, a
        /// colon inside the path 1, a bare extension 2 and another extension 3.
        /// </summary>
        [Theory]
        [InlineData("C:\\work\\out.PDF", 0)]
        [InlineData("C:\\a:b.pdf", 1)]
        [InlineData(".pdf", 2)]
        [InlineData("out.txt", 3)]
        public void TargetNameSyntax(string name, int expected)
        {
            DataBase db = NewDataBase();
            Assert.Equal(expected, db.CheckFileNameSyntax(name));
            // FormalTargetPathCheck folds every nonzero syntax code into 1.
            Assert.Equal(expected == 0 ? 0 : 1, db.FormalTargetPathCheck(name));
        }

        [Fact]
        public void TargetPathIsRefusedWhenItIsACheckedInputAndCreatedOtherwise()
        {
            string dir = TestFiles.NewFolder();
            string input = TestFiles.Write(dir, "in.pdf", 10);
            DataBase db = NewDataBase();
            db.Input.AddItem(input);
            Answer oracle = new Answer { Result = Oracle.QREsult.Yes };

            // An input file given as the target, even in upper case, is refused with code 2 and
            // the error ID for a file in the input list, and CreateTargetPath then reports Error.
            Assert.Equal(2, db.FormalTargetPathCheck(input.ToUpper()));
            Assert.Equal("PDFENGINE_ERR_FILEININPUTLIST", db.GetErrorText(true).ID);
            Assert.Equal(TriState.Error, db.CreateTargetPath(input, oracle));
            // Once unchecked, the same file no longer counts as an input and passes as a target.
            db.Input.Files[0].Active = false;
            Assert.Equal(0, db.FormalTargetPathCheck(input));

            string target = Path.Combine(dir, "new", "out.pdf");
            // A target in a folder that does not exist yet makes CreateTargetPath create that
            // folder and return Yes without asking the oracle.
            Assert.Equal(TriState.Yes, db.CreateTargetPath(target, oracle));
            Assert.True(Directory.Exists(Path.Combine(dir, "new")));
            Assert.Equal(0, oracle.Asked);
        }

        [Fact]
        public void AnExistingTargetIsDeletedOnlyWhenTheOracleSaysYes()
        {
            string dir = TestFiles.NewFolder();
            string target = TestFiles.Write(dir, "out.pdf", 10);
            DataBase db = NewDataBase();

            // An existing target is kept when the oracle says No, and the call returns No; with
            // Yes the file is deleted and the call returns Yes.
            Assert.Equal(TriState.No, db.CreateTargetPath(target, new Answer { Result = Oracle.QREsult.No }));
            Assert.True(File.Exists(target));
            Assert.Equal(TriState.Yes, db.CreateTargetPath(target, new Answer { Result = Oracle.QREsult.Yes }));
            Assert.False(File.Exists(target));
        }

        [Fact]
        public void TemporaryResultIsWrittenInItsOwnFolderAndRemovedWithIt()
        {
            ResultFile result = new TemporaryResultFile();
            // CreateFileName(null) picks a name in a folder of its own; RemoveTargetFile removes
            // the file together with that folder.
            Assert.True(result.CreateFileName(null));
            File.WriteAllText(result.TargetFileName, "pdf");
            Assert.True(result.RemoveTargetFile());
            Assert.False(Directory.Exists(Path.GetDirectoryName(result.TargetFileName)));
        }

        [Fact]
        public void ProposedOutputNameSitsNextToTheFirstCheckedFile()
        {
            string dir = TestFiles.NewFolder();
            DataBase db = NewDataBase();
            db.Input.AddItems(new List<string> { TestFiles.Write(dir, "scan.jpg", 10), TestFiles.Write(dir, "x.pdf", 10) });
            string name = "";

            // The proposal takes the first checked file's folder and base name with .pdf, so
            // scan.jpg gives scan.pdf; called again with the name it just gave, it returns false.
            Assert.True(db.Input.ShowNewOutputFilename(ref name));
            Assert.Equal(dir + "\\scan.pdf", name);
            Assert.False(db.Input.ShowNewOutputFilename(ref name));

            db.Input.Files[0].Active = false;
            Assert.True(db.Input.ShowNewOutputFilename(ref name));
            // For x.pdf, itself a PDF, the proposal becomes x.o.pdf, a name that differs from the
            // input's; BuildOutputFilename gives the same.
            Assert.Equal(dir + "\\x.o.pdf", name);
            Assert.Equal(dir + "\\x.o.pdf", db.Input.BuildOutputFilename());
        }

        [Fact]
        public void EngineIndexesOfCheckedFilesMapToListIndexes()
        {
            string dir = TestFiles.NewFolder();
            DataBase db = NewDataBase();
            db.Input.AddItems(new[] { "a.pdf", "b.pdf", "c.pdf", "d.pdf" }.Select(n => TestFiles.Write(dir, n, 10)).ToArray());
            db.Input.Files[0].Active = false;
            db.Input.Files[2].Active = false;
            // With a and c unchecked and the list consolidated, active index 0 maps to b at list
            // index 1 and active index 1 to d at 3; index 2, beyond the two active files, maps to
            // 0.
            db.Input.Consolidate();

            Assert.Equal(1, db.Input.MapFileNameIndexFromActive2FullList(0));
            Assert.Equal(3, db.Input.MapFileNameIndexFromActive2FullList(1));
            Assert.Equal(0, db.Input.MapFileNameIndexFromActive2FullList(2));
            Assert.Equal(new[] { "b.pdf", "d.pdf" }, db.Input.GetActiveFileNames().Select(Path.GetFileName));
        }

        [Fact]
        public void ConversionGivesTheGradeAndTheSizes()
        {
            string dir = TestFiles.NewFolder();
            DataBase db = NewDataBase();
            db.Input.AddItems(new[] { "a.pdf", "b.jpg" }.Select(n => TestFiles.Write(dir, n, 20000)).ToArray());
            db.Input.ResultFile.TargetFileName = Path.Combine(dir, "out.pdf");
            int result;

            // A successful conversion returns a grade between 1 and 100 and clears Dirty; the
            // input statistic is the sum 2 × 20000 = 40000 bytes.
            Assert.True(db.StartConversion((step, total, task) => true, (i, step, total, task) => true, (i, err) => true, out result));
            Assert.InRange(result, 1, 100);
            Assert.False(db.Dirty);
            long input, output;
            db.GetFileStatistic(out input, out output);
            Assert.Equal(40000, input);
            db.Output.CompressionGrade = result;
            // The grade is formatted with a percent sign, so 37 gives "37%".
            Assert.Equal(result + "%", db.Output.SCompressionGrade());
        }

        [Fact]
        public void FailedConversionGivesTheEnginesErrorText()
        {
            string dir = TestFiles.NewFolder();
            DataBase db = NewDataBase();
            int result;
            db.Input.ResultFile.TargetFileName = Path.Combine(dir, "out.pdf");
            // With no files, StartConversion fails with ERR_EMPTY_FILE_LIST.
            Assert.False(db.StartConversion(null, null, null, out result));
            Assert.Equal("ERR_EMPTY_FILE_LIST", db.GetErrorText(true).ID);

            db.Input.AddItem(TestFiles.Write(dir, "a.pdf", 10));
            // A 10-byte a.pdf is no readable PDF, so the engine's failure sets Buggy and yields
            // both a message and a repair text.
            Assert.False(db.StartConversion(null, null, null, out result));
            Assert.True(db.Buggy);
            GxText text = db.GetErrorText(false);
            Assert.Equal("A file could not be read.", text.ToText());
            Assert.Equal("Check the file, or uncheck it, and try again.", text.ToRepairText());
        }

        [Theory]
        [InlineData(-131127, "PDFENGINE_ERR_UNSUPPORTED_COLORSPACE")]
        [InlineData(-131171, "PDFENGINE_ERR_GENERIC_IMAGELIB")]
        [InlineData(-262243, "PDFENGINE_ERR_GENERIC_PDFLIB")]
        [InlineData(-524387, "PDFENGINE_ERR_GENERIC_OCR")]
        [InlineData(-77, "PDFENGINE_ERR_GENERIC")]
        public void EngineCodesMapToTheirTexts(int code, string id)
        {
            DataBase db = NewDataBase();
            // The private constructor of PdfDtEngineError and the private GetErrorText overload
            // are reached by reflection; each code in the data must map to the ID beside it, -77
            // to the generic one.
            object error = typeof(PdfDtEngineError).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(int) }, null)
                .Invoke(new object[] { code });
            GxText text = (GxText)typeof(DataBase).GetMethod("GetErrorText", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(PdfDtEngineError) }, null)
                .Invoke(db, new[] { error });
            Assert.Equal(id, text.ID);
        }

        [Fact]
        public void FileBaseColumnsFollowTheirOrderAndCompareByValue()
        {
            string dir = TestFiles.NewFolder();
            GxText.InitializeSystemText();
            // small has id 2, 1000 bytes and, by its Pages column, 3 pages; large has id 1 and
            // 300000 bytes.
            FileBase small = new FileBase(2, TestFiles.Write(dir, "b.pdf", 1000), 0, 3);
            FileBase large = new FileBase(1, TestFiles.Write(dir, "A.pdf", 300000), 0, 0);

            // ColOrder lists the columns in their declared order, so State sits at index 4.
            for (int i = 0; i < FileBase.ColOrder.Count; i++)
                Assert.Equal(i, (int)FileBase.ColOrder[i]);
            Assert.Equal(4, FileBase.IndexOfColOrder(FileBase.HeaderColumn.State));
            Assert.Equal(new[] { "No.", "Name", "Size", "Pages", "State", "Folder" }, FileBase.ColOrder.Select(FileBase.GetHeaderValue));
            // 1000 bytes show as "1 KB", State is empty, and the Folder column is the file's
            // folder.
            Assert.Equal(new[] { "2", "b.pdf", "1 KB", "3", "", dir }, FileBase.ColOrder.Select(small.GetColumnValue));
            // Compare goes by the chosen column's value: id 2 against 1 and "b.pdf" against
            // "A.pdf" give positive results, size 1000 against 300000 a negative one.
            Assert.True(FileBase.Compare(small, large, (int)FileBase.HeaderColumn.ID) > 0);
            Assert.True(FileBase.Compare(small, large, (int)FileBase.HeaderColumn.FileName) > 0);
            Assert.True(FileBase.Compare(small, large, (int)FileBase.HeaderColumn.FileSize) < 0);
            Assert.False(small.HasError());
            Assert.True(large.HasError());
        }

        [Fact]
        public void FolderQueueKeepsTheMostRecentFirstAndEachOnce()
        {
            FolderQueue queue = new FolderQueue();
            // The newest name comes first and each name appears once: empty and null are skipped,
            // and /A replaces /a as the same folder and moves to the front; GetNames(n) returns at
            // most n names.
            foreach (string name in new[] { "/a", "/b", "", "/c", "/A", null })
                queue.Add(name);
            Assert.Equal(new[] { "/A", "/c", "/b" }, queue.GetNames(6));
            Assert.Equal(new[] { "/A", "/c" }, queue.GetNames(2));
        }
    }
}
