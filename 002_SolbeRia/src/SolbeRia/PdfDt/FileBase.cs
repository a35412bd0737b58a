/*
 * One input file of the list: its number, place, size and page count, whether it takes part in
 * the conversion, and the texts of its list view columns. ColOrder gives the columns in their
 * order; the value of each HeaderColumn is its place there.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SolbeRia.PdfDt
{
    public class FileBase
    {
        public enum HeaderColumn
        {
            ID = 0,
            FileName = 1,
            FileSize = 2,
            PageCount = 3,
            State = 4,
            Folder = 5
        }

        public static List<HeaderColumn> ColOrder = new List<HeaderColumn>
        {
            HeaderColumn.ID, HeaderColumn.FileName, HeaderColumn.FileSize,
            HeaderColumn.PageCount, HeaderColumn.State, HeaderColumn.Folder
        };

        public FileBase(int id, string fullName, int extensionIndex, int pageCount)
        {
            Id = id;
            FullName = fullName;
            Name = System.IO.Path.GetFileName(fullName);
            Path = System.IO.Path.GetDirectoryName(fullName);
            ExtensionIndex = extensionIndex;
            PageCount = pageCount;
            Size = new FileInfo(fullName).Length;
            Active = true;
        }

        public int Id { get; private set; }
        public string Name { get; private set; }
        public string Path { get; private set; }
        public string FullName { get; private set; }
        public long Size { get; private set; }
        public long CompressedSize { get; set; }
        public int PageCount { get; private set; }
        public int ExtensionIndex { get; private set; }

        /// <summary>
        /// True while the file is checked for the conversion.
        /// </summary>
        public bool Active { get; set; }

        /// <summary>
        /// The engine found no page in the file.
        /// </summary>
        public bool HasError()
        {
            return PageCount <= 0;
        }

        public static int IndexOfColOrder(HeaderColumn column)
        {
            return ColOrder.IndexOf(column);
        }

        public static string GetHeaderValue(HeaderColumn column)
        {
            switch (column)
            {
                case HeaderColumn.ID: return GxText.LViewHeaderNumber.ToText();
                case HeaderColumn.FileName: return GxText.LViewHeaderName.ToText();
                case HeaderColumn.FileSize: return GxText.LViewHeaderSize.ToText();
                case HeaderColumn.PageCount: return GxText.LViewHeaderPageCount.ToText();
                case HeaderColumn.State: return GxText.LViewHeaderState.ToText();
                default: return GxText.LViewHeaderFolder.ToText();
            }
        }

        public string GetColumnValue(HeaderColumn column)
        {
            switch (column)
            {
                case HeaderColumn.ID: return Id.ToString();
                case HeaderColumn.FileName: return Name;
                case HeaderColumn.FileSize: return string.Format("{0:N0} KB", (Size + 1023) / 1024);
                case HeaderColumn.PageCount: return PageCount.ToString();
                case HeaderColumn.State: return "";
                default: return Path;
            }
        }

        /// <summary>
        /// Orders two files by a column: numbers by value, names and folders without regard to
        /// case.
        /// </summary>
        public static int Compare(FileBase x, FileBase y, int column)
        {
            switch ((HeaderColumn)column)
            {
                case HeaderColumn.ID: return x.Id.CompareTo(y.Id);
                case HeaderColumn.FileName: return string.Compare(x.Name, y.Name, StringComparison.OrdinalIgnoreCase);
                case HeaderColumn.FileSize: return x.Size.CompareTo(y.Size);
                case HeaderColumn.PageCount: return x.PageCount.CompareTo(y.PageCount);
                case HeaderColumn.State: return x.CompressedSize.CompareTo(y.CompressedSize);
                default: return string.Compare(x.Path, y.Path, StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
