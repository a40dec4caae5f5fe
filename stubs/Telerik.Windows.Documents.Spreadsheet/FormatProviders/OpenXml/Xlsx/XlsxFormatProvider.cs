// Stand-in for Telerik's spreadsheet document library: reads and writes .xlsx, through ClosedXML.
using System;
using System.Collections.Generic;
using System.IO;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx
{
    /// <summary>
    /// Goes through ClosedXML and keeps only what XlsxReader and XlsxWriter map; images and charts
    /// are dropped, unlike Telerik's provider.
    /// </summary>
    public class XlsxFormatProvider : IWorkbookFormatProvider
    {
        public string Name => "Xlsx";

        public string FilesDescription => "Excel Workbook";

        public string[] SupportedExtensions => new[] { ".xlsx" };

        public bool CanImport => true;

        public bool CanExport => true;

        public Workbook Import(Stream input)
        {
            if (input == null)
            {
                throw new ArgumentNullException(nameof(input));
            }

            return XlsxReader.Read(input);
        }

        public void Export(Workbook workbook, Stream output)
        {
            if (workbook == null)
            {
                throw new ArgumentNullException(nameof(workbook));
            }

            if (output == null)
            {
                throw new ArgumentNullException(nameof(output));
            }

            XlsxWriter.Write(workbook, output);
        }
    }
}
