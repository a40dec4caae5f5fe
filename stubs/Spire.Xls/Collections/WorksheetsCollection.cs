// Stand-in for Spire.XLS's sheet collection: the sheets of a workbook by 0-based position or by name.
using System;
using System.Collections;
using System.Collections.Generic;
using Spire.Xls.Core;

namespace Spire.Xls.Collections
{
    /// <summary>
    /// This stub only reads sheets, whereas Spire.XLS's collection can also add sheets, for example
    /// with Add(name), and remove them.
    /// </summary>
    public class WorksheetsCollection : IEnumerable<IWorksheet>
    {
        private readonly List<Worksheet> _sheets;

        internal WorksheetsCollection(List<Worksheet> sheets)
        {
            _sheets = sheets;
        }

        public int Count
        {
            get { return _sheets.Count; }
        }

        public Worksheet this[int index]
        {
            get
            {
                if (index < 0 || index >= _sheets.Count)
                {
                    throw new ArgumentOutOfRangeException(nameof(index), "The workbook has " + _sheets.Count + " sheet(s).");
                }

                return _sheets[index];
            }
        }

        /// <summary>The sheet with this name (case-insensitive), or null.</summary>
        public Worksheet this[string name]
        {
            get { return _sheets.Find(sheet => string.Equals(sheet.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }

        public IEnumerator<IWorksheet> GetEnumerator()
        {
            return _sheets.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
