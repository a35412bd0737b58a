/*
 * Exercises two IPdfDtEngine implementations, a default engine that simulates a conversion and a
 * real one that merges its inputs, plus the decoding of raw engine error codes. Each test sets the
 * three progress callbacks and then calls StartConversion, because the callbacks are how the tests
 * observe the order in which the engine works. RealEngine writes every callback into one string
 * log, so a single list equality checks the whole interleaving of per-file steps, completions and
 * general progress. Inputs are files written with a chosen byte size, so size statistics can be
 * checked against exact sums.
 */
using System.Collections.Generic;
using System.IO;
using SolbeRia.PdfDt;
using Xunit;

namespace SolbeRia.Tests
{
    public class EngineTests
    {
        [Fact]
        public void DefaultEngineSimulatesConversionWithProgressAndStatistics()
        {
            string dir = TestFiles.NewFolder();
            // The sizes are picked so the expected InputSize is a known sum: 1000 + 3000 = 4000
            // bytes.
            string a = TestFiles.Write(dir, "a.pdf", 1000);
            string b = TestFiles.Write(dir, "b.jpg", 3000);
            IPdfDtEngine engine = new PdfDtDefaultEngine();
            var fileSteps = new List<int>();
            var completed = new List<int>();
            var general = new List<string>();
            // Each callback records its arguments and returns true; the assertions below read
            // these lists.
            engine.PDFFileProgress = (i, step, total, task) => { fileSteps.Add(i); return true; };
            engine.PDFFileProgressCompletion = (i, err) => { completed.Add(i); return true; };
            engine.PDFGeneralProgress = (step, total, task) => { general.Add(step + "/" + total); return true; };
            engine.FileNames = new List<string> { a, b };
            engine.TargetFilename = Path.Combine(dir, "out.pdf");

            // The expected shape is one completion per file index in order, one general step per
            // file ("1/2", then "2/2") and 100 per-file step callbacks across both files.
            Assert.True(engine.StartConversion(0));
            Assert.Equal(new[] { 0, 1 }, completed);
            Assert.Equal(new[] { "1/2", "2/2" }, general);
            Assert.Equal(100, fileSteps.Count);
            Assert.Equal(4000, engine.InputSize);
            Assert.InRange(engine.CompressionResult, 1, 100);
            // CompressionResult is expected to be OutputSize as a whole percentage of 4000 using
            // integer division; an output of 2000 bytes would give 50.
            Assert.Equal(engine.OutputSize * 100 / 4000, engine.CompressionResult);
            // The default engine is expected to write a text file beside the target that lists the
            // input paths one per line, in input order.
            Assert.Equal(new[] { a, b }, File.ReadAllLines(engine.TargetFilename + ".txt"));
        }

        [Fact]
        public void DefaultEngineRefusesAnEmptyListAndStaysUnlicensed()
        {
            IPdfDtEngine engine = new PdfDtDefaultEngine();
            engine.PDFFileProgress = (i, step, total, task) => true;
            engine.PDFGeneralProgress = (step, total, task) => true;
            engine.FileNames = new List<string>();
            // An empty input list is refused outright, and SetLicense with any key pair here
            // reports an error while the status stays unlicensed.
            Assert.False(engine.StartConversion(0));
            Assert.Equal(EngineEnums.PdfDtLicenseStatus.cPDFDT_License_Not_Licensed, engine.LicenseStatus);
            Assert.Equal(EngineEnums.PdfDtLicenseStatus.cPDFDT_License_Error, engine.SetLicense(1, 2));
        }

        /// <summary>
        /// A minimal PDF whose page tree has Count 2 and two page objects; GetPageCount on it is
        /// expected to return 2.
        /// </summary>
        const string TwoPagePdf = "%PDF-1.4\n1 0 obj << /Type /Catalog /Pages 2 0 R >> endobj\n" +
            "2 0 obj << /Type /Pages /Kids [3 0 R 4 0 R] /Count 2 >> endobj\n" +
            "3 0 obj << /Type /Page /Parent 2 0 R >> endobj\n4 0 obj << /Type/Page /Parent 2 0 R >> endobj\n%%EOF\n";

        /// <summary>
        /// Log entries are "index:task step/total" for file steps, "index:done error" for
        /// completions and "step/total" for general progress.
        /// </summary>
        static IPdfDtEngine RealEngine(List<string> log)
        {
            IPdfDtEngine engine = new PdfDtEngine();
            engine.PDFFileProgress = (i, step, total, task) => { log.Add(i + ":" + task + " " + step + "/" + total); return true; };
            engine.PDFFileProgressCompletion = (i, err) => { log.Add(i + ":done " + err); return true; };
            engine.PDFGeneralProgress = (step, total, task) => { log.Add(step + "/" + total); return true; };
            return engine;
        }

        [Fact]
        public void RealEngineMergesTheInputsWithProgressAndCountsPages()
        {
            string dir = TestFiles.NewFolder();
            string pdf = Path.Combine(dir, "two.pdf");
            File.WriteAllText(pdf, TwoPagePdf);
            string image = TestFiles.Write(dir, "scan.jpg", 300);
            var log = new List<string>();
            IPdfDtEngine engine = RealEngine(log);
            engine.FileNames = new List<string> { pdf, image };
            engine.TargetFilename = Path.Combine(dir, "out.pdf");
            engine.Profile = EngineEnums.Profiles.BW;
            engine.OCR = EngineEnums.OCRLanguages.None;

            Assert.True(engine.StartConversion(0));
            // Each file runs Read, Compress and Write as steps 1 to 3 of 3, then its completion
            // with error 0, then one general step; the second file starts only after the first
            // file's general step.
            Assert.Equal(new[] { "0:Read 1/3", "0:Compress 2/3", "0:Write 3/3", "0:done 0", "1/2",
                "1:Read 1/3", "1:Compress 2/3", "1:Write 3/3", "1:done 0", "2/2" }, log);
            // InputSize is the byte sum of both files; the PDF text is ASCII, so its length in
            // characters equals its size in bytes.
            Assert.Equal(TwoPagePdf.Length + 300, engine.InputSize);
            // With output equal to input, the expected CompressionResult is exactly 100.
            Assert.Equal(engine.InputSize, engine.OutputSize);
            Assert.Equal(100, engine.CompressionResult);
            Assert.Equal(0, engine.GetLastError().RawErrorCode);
            Assert.Equal(2, engine.GetPageCount(pdf));
            Assert.Equal(1, engine.GetPageCount(image));
            // The merged output is expected to count 2 pages, and a missing file counts 0 rather
            // than throwing.
            Assert.Equal(2, engine.GetPageCount(engine.TargetFilename));
            Assert.Equal(0, engine.GetPageCount(Path.Combine(dir, "missing.pdf")));
        }

        [Fact]
        public void RealEngineReportsTheErrorsOfTheEngine()
        {
            string dir = TestFiles.NewFolder();
            string a = TestFiles.Write(dir, "a.jpg", 10);
            var log = new List<string>();
            IPdfDtEngine engine = RealEngine(log);

            // An input whose size cannot be read is left out and the others are merged.
            engine.FileNames = new List<string> { Path.Combine(dir, "gone.jpg"), a };
            engine.TargetFilename = Path.Combine(dir, "out.pdf");
            // Only the readable input counts, so general progress ends at "1/1" and the output
            // holds just the 10-byte image.
            Assert.True(engine.StartConversion(0));
            Assert.Contains("1/1", log);
            Assert.Equal(10, engine.OutputSize);

            engine.FileNames = new List<string> { a };
            // A target that is also an input is refused with FileNameInInputList before anything
            // is written.
            engine.TargetFilename = a;
            Assert.False(engine.StartConversion(0));
            Assert.Equal(PdfDtEngineError.PdfDtErrorCode.cPDFDT_Error_FileNameInInputList, engine.GetLastError().RawErrorCode);

            // A target whose folder does not exist fails with Write_File.
            engine.TargetFilename = Path.Combine(dir, "no-such-folder", "out.pdf");
            Assert.False(engine.StartConversion(0));
            Assert.Equal(PdfDtEngineError.PdfDtErrorCode.cPDFDT_Error_Write_File, engine.GetLastError().RawErrorCode);

            // When no input can be read, the run fails with raw code -20 and no output file is
            // created.
            engine.FileNames = new List<string> { Path.Combine(dir, "gone.jpg") };
            engine.TargetFilename = Path.Combine(dir, "m.pdf");
            Assert.False(engine.StartConversion(0));
            Assert.Equal(-20, engine.GetLastError().RawErrorCode);
            Assert.False(File.Exists(engine.TargetFilename));

            // An empty list gives the same -20 here, unlike the default engine, which only returns
            // false.
            engine.FileNames = new List<string>();
            Assert.False(engine.StartConversion(0));
            Assert.Equal(-20, engine.GetLastError().RawErrorCode);
        }

        [Fact]
        public void RealEngineRefusesPasswordsAndLicenceKeys()
        {
            IPdfDtEngine engine = new PdfDtEngine();
            // Any password check is expected to fail with ConditionFailed and leave raw error
            // -500, and licence keys never change the unlicensed status.
            Assert.Equal(EngineEnums.CheckPasswordResult.ConditionFailed, engine.CheckPassword("secret"));
            Assert.Equal(-500, engine.GetLastError().RawErrorCode);
            Assert.Equal(EngineEnums.PdfDtLicenseStatus.cPDFDT_License_Not_Licensed, engine.LicenseStatus);
            Assert.Equal(EngineEnums.PdfDtLicenseStatus.cPDFDT_License_Not_Licensed, engine.SetLicense(123, 456));
        }

        [Fact]
        public void OcrLanguageFollowsTheCultureWhenNoneIsNamed()
        {
            IPdfDtEngine engine = new PdfDtEngine();
            // CurrentUICulture belongs to the test thread, so the original is saved and restored
            // in finally; otherwise later tests on this thread would run under German cultures.
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            try
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("de-DE");
                // Not_a_Language makes the engine choose from the UI culture: "de-DE" is expected
                // to give GermanNewSpelling, but "de-AT" falls back to English, so the match is on
                // the full culture and not only on its language.
                engine.OCR = EngineEnums.OCRLanguages.Not_a_Language;
                Assert.Equal(EngineEnums.OCRLanguages.GermanNewSpelling, engine.OCR);
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("de-AT");
                engine.OCR = EngineEnums.OCRLanguages.Not_a_Language;
                Assert.Equal(EngineEnums.OCRLanguages.English, engine.OCR);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        /// <summary>
        /// In each row the raw code's magnitude is a library bit plus the plain code: 131092 =
        /// 0x20000 + 20, 262162 = 0x40000 + 18 and 524312 = 0x80000 + 24, while -20 alone has no
        /// library bit.
        /// </summary>
        [Theory]
        [InlineData(-131092, "ImageLib", -20)]
        [InlineData(-262162, "PdfLib", -18)]
        [InlineData(-524312, "OcrLib", -24)]
        [InlineData(-20, "unknown lib", -20)]
        public void EngineErrorNamesItsLibraryAndCarriesTheFlags(int raw, string lib, int code)
        {
            PdfDtEngineError error = new PdfDtEngineError(raw);
            Assert.Equal(raw, error.RawErrorCode);
            Assert.Equal(lib, error.GetLibSource());
            Assert.Equal(code, error.ErrorCode);
        }
    }
}
