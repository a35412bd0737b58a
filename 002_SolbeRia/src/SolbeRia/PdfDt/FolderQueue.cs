/*
 * The folders that were added lately, most recent first and each once.
 */
using System;
using System.Collections.Generic;

namespace SolbeRia.PdfDt
{
    public class FolderQueue
    {
        private List<string> _names = new List<string>();

        /// <summary>
        /// Puts a folder in front; an earlier entry of the same folder is dropped and an empty
        /// name is ignored.
        /// </summary>
        public void Add(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            for (int i = _names.Count - 1; i >= 0; i--)
            {
                if (string.Compare(_names[i], name, true) == 0)
                {
                    _names.RemoveAt(i);
                }
            }
            _names.Insert(0, name);
        }

        public List<string> GetNames(int max)
        {
            return _names.GetRange(0, Math.Min(max, _names.Count));
        }
    }
}
