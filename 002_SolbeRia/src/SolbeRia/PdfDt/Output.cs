/*
 * Holds the progress and result state of a conversion run for display: overall step counters, the
 * current file's index, name and step counters, the current task, compression grade and output
 * size. Callers report through GeneralProgress, FileBegin, FileProgress and FileEnd, and the
 * S-prefixed methods turn the state into localized display text. Clear resets the state, including
 * which file indexes have been seen, and runs from the constructor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SolbeRia.PdfDt
{
    public class Output
    {
        /// <summary>
        /// Keys are the file indexes already seen by IsFileBeginning; only the keys are used here.
        /// </summary>
        private Dictionary<int, int> _fileCompletionMap = new Dictionary<int, int>();
        public Output()
        {
            Clear();
        }

        public int GeneralStep { get; set; }

        public int GeneralTotalSteps { get; set; }

        public int FileStep { get; set; }

        public int FileTotalSteps { get; set; }

        public int FileIndex { get; set; }

        public int FileTotalCount { get; set; }

        public int FileCurrentCount { get; set; }

        public string FileCurrentName { get; set; }

        /// <summary>
        /// Maps the current task to its localized text; a task value without a case gives "".
        /// </summary>
        public string SCurrentTask()
        {
            string retval = "";
            switch (CurrentTask)
            {
                case EngineEnums.PdfDtProcessingStep.Other:
                    retval = GxText.taskOthers.ToText();
                    break;
                case EngineEnums.PdfDtProcessingStep.Compress:
                    retval = GxText.taskCompress.ToText();
                    break;
                case EngineEnums.PdfDtProcessingStep.OCR:
                    retval = GxText.taskOCR.ToText();
                    break;
                case EngineEnums.PdfDtProcessingStep.Read:
                    retval = GxText.taskRead.ToText();
                    break;
                case EngineEnums.PdfDtProcessingStep.Write:
                    retval = GxText.taskWrite.ToText();
                    break;
            }
            return retval;
        }


        public Color CurrentTaskForeColor()
        {
            return CurrentTask == EngineEnums.PdfDtProcessingStep.OCR ? Color.White : Color.White;
        }

        public Color CurrentTaskBackColor()
        {
            return CurrentTask == EngineEnums.PdfDtProcessingStep.OCR ? Color.Gray : Color.Gray;
        }

        public enum EConversionResult
        {
            Undefined=0,
            Clean,
            Cancelled,
            Defective
        };

        public EngineEnums.PdfDtProcessingStep CurrentTask { get; set; }

        public int CompressionGrade { get; set; }

        public int OutputFileSize { get; set; }

        public string SOutputFileSize { get; set; }

        public EConversionResult ConversionResult { get; set; }

        /// <summary>
        /// 0 shows "--", 1 or less (negatives included) shows "&lt; 1%", otherwise the number with
        /// "%", e.g. 37 gives "37%".
        /// </summary>
        public string SCompressionGrade()
        {
            if (CompressionGrade == 0) return @"--";
            else
            {
                if (CompressionGrade <= 1)
                {
                    return @"< 1%";
                }
                else
                {
                    return CompressionGrade.ToString() + @"%";
                }
            }
        }

        /// <summary>
        /// Example: file 2 of 5 with progress text t gives "2 t 5".
        /// </summary>
        public string SFileOutOf()
        {
            string strTmp = GxText.fileProgressText.ToText();
            return String.Format(@"{0} {1} {2}", this.FileCurrentCount, strTmp, this.FileTotalCount);
        }

        /// <summary>
        /// Also forgets all seen file indexes, so IsFileBeginning reports true again for each one.
        /// FileCurrentName keeps its value.
        /// </summary>
        public void Clear()
        {
            _fileCompletionMap.Clear();
            FileCurrentCount = 0;
            GeneralStep = 0;
            GeneralTotalSteps = 0;
            FileIndex = 0;
            FileStep = 0;
            FileTotalSteps = 0;
            FileTotalCount = 0;
            CurrentTask = EngineEnums.PdfDtProcessingStep.Other;
            CompressionGrade = 0;
            OutputFileSize = 0;
            SOutputFileSize = "--";
            ConversionResult = EConversionResult.Undefined;
        }

        public void GeneralProgress(int step, int totalSteps, EngineEnums.PdfDtProcessingStep task)
        {
            this.GeneralStep = step;
            this.GeneralTotalSteps = totalSteps;
            CurrentTask = task;
        }

        /// <summary>
        /// Returns true the first time an index is seen and records it; later calls with that index
        /// return false until Clear. Example: 3 gives true, then 3 again gives false.
        /// </summary>
        public bool IsFileBeginning(int index)
        {
            int i = 1;
            bool found = _fileCompletionMap.TryGetValue(index, out i);
            if (!found)
            {
                _fileCompletionMap.Add(index, i);
            }
            return !found;
        }

        /// <summary>
        /// Each call counts one more file in FileCurrentCount, which SFileOutOf shows, so it should
        /// run once per file.
        /// </summary>
        public void FileBegin(string currentName, EngineEnums.PdfDtProcessingStep task) 
        {
            this.FileCurrentName = currentName;
            CurrentTask = task;

            this.FileCurrentCount++;
        }

        public void FileProgress(int index, int step, int totalSteps, EngineEnums.PdfDtProcessingStep task)
        {
            this.FileIndex = index;
            this.FileStep = step;
            this.FileTotalSteps = totalSteps;
            CurrentTask = task;
        }

        /// <summary>
        /// Sets the step to the total so the file reads as complete whatever the last reported step
        /// was.
        /// </summary>
        public void FileEnd(int index)
        {
            this.FileIndex = index;
            this.FileStep = this.FileTotalSteps;
        }
    }
}
