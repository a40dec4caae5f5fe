// Stand-in for Telerik's spreadsheet document library: the worksheets of a workbook.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public class WorksheetCollection : IEnumerable<Worksheet>
    {
        private readonly Workbook _workbook;
        private readonly List<Worksheet> _worksheets = new List<Worksheet>();

        internal WorksheetCollection(Workbook workbook)
        {
            _workbook = workbook;
        }

        public Worksheet this[int index] => _worksheets[index];

        public Worksheet this[string name] => _worksheets.FirstOrDefault(w => string.Equals(w.Name, name, StringComparison.OrdinalIgnoreCase));

        /// <summary>Adds a worksheet named SheetN with the first free N, and makes the first one active.</summary>
        public Worksheet Add()
        {
            var number = _worksheets.Count + 1;
            while (this["Sheet" + number] != null)
            {
                number++;
            }

            return Add("Sheet" + number);
        }

        internal Worksheet Add(string name)
        {
            var worksheet = new Worksheet(_workbook, name);
            _worksheets.Add(worksheet);
            if (_workbook.ActiveWorksheet == null)
            {
                _workbook.ActiveWorksheet = worksheet;
            }

            return worksheet;
        }

        public IEnumerator<Worksheet> GetEnumerator()
        {
            return _worksheets.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
