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
            string a = TestFiles.Write(dir, "a.pdf", 1000);
            string b = TestFiles.Write(dir, "b.jpg", 3000);
            IPdfDtEngine engine = new PdfDtDefaultEngine();
            var fileSteps = new List<int>();
            var completed = new List<int>();
            var general = new List<string>();
            engine.PDFFileProgress = (i, step, total, task) => { fileSteps.Add(i); return true; };
            engine.PDFFileProgressCompletion = (i, err) => { completed.Add(i); return true; };
            engine.PDFGeneralProgress = (step, total, task) => { general.Add(step + "/" + total); return true; };
            engine.FileNames = new List<string> { a, b };
            engine.TargetFilename = Path.Combine(dir, "out.pdf");

            Assert.True(engine.StartConversion(0));
            Assert.Equal(new[] { 0, 1 }, completed);
            Assert.Equal(new[] { "1/2", "2/2" }, general);
            Assert.Equal(100, fileSteps.Count);
            Assert.Equal(4000, engine.InputSize);
            Assert.InRange(engine.CompressionResult, 1, 100);
            Assert.Equal(engine.OutputSize * 100 / 4000, engine.CompressionResult);
            Assert.Equal(new[] { a, b }, File.ReadAllLines(engine.TargetFilename + ".txt"));
        }

        [Fact]
        public void DefaultEngineRefusesAnEmptyListAndStaysUnlicensed()
        {
            IPdfDtEngine engine = new PdfDtDefaultEngine();
            engine.PDFFileProgress = (i, step, total, task) => true;
            engine.PDFGeneralProgress = (step, total, task) => true;
            engine.FileNames = new List<string>();
            Assert.False(engine.StartConversion(0));
            Assert.Equal(EngineEnums.PdfDtLicenseStatus.cPDFDT_License_Not_Licensed, engine.LicenseStatus);
            Assert.Equal(EngineEnums.PdfDtLicenseStatus.cPDFDT_License_Error, engine.SetLicense(1, 2));
        }

        [Fact]
        public void FactoryHandsOutOneEngineOfTheChosenType()
        {
            PdfDtFactory.EngineType = PdfDtFactory.EngineTypes.DefaultEngine;
            IPdfDtEngine engine = PdfDtFactory.Engine;
            Assert.IsType<PdfDtDefaultEngine>(engine);
            Assert.Same(engine, PdfDtFactory.Engine);
        }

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

        [Fact]
        public void EnumConversionsRoundTrip()
        {
            Assert.Equal(2, EngineEnums.Enum2Int(EngineEnums.Profiles.BW));
            Assert.Equal(EngineEnums.Profiles.Photo, EngineEnums.Int2Profiles(1));
            Assert.Equal(EngineEnums.Compats.PDF_A, EngineEnums.Int2Compats(1));
            Assert.Equal(EngineEnums.OCRLanguages.French, EngineEnums.Int2OCRLanguages(EngineEnums.Enum2Int(EngineEnums.OCRLanguages.French)));
        }
    }
}
