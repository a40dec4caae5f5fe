// Stand-in for Spire.XLS's Workbook: a workbook loaded from an .xlsx/.xlsm file through ClosedXML (legacy .xls is not readable).
using System;
using System.Collections.Generic;
using ClosedXML.Excel;
using Spire.Xls.Collections;

namespace Spire.Xls
{
    public class Workbook : IDisposable
    {
        private XLWorkbook _workbook;
        /// <summary>
        /// A new workbook holds no sheets in this stub, unlike Spire.XLS, whose new Workbook
        /// already has default sheets.
        /// </summary>
        private WorksheetsCollection _worksheets = new WorksheetsCollection(new List<Worksheet>());

        public WorksheetsCollection Worksheets
        {
            get { return _worksheets; }
        }

        public void LoadFromFile(string fileName)
        {
            var workbook = new XLWorkbook(fileName);
            var sheets = new List<Worksheet>();
            foreach (IXLWorksheet sheet in workbook.Worksheets)
            {
                sheets.Add(new Worksheet(sheet));
            }

            _workbook?.Dispose();
            _workbook = workbook;
            _worksheets = new WorksheetsCollection(sheets);
        }

        public void Dispose()
        {
            _workbook?.Dispose();
            _workbook = null;
            _worksheets = new WorksheetsCollection(new List<Worksheet>());
        }
    }
}
