// Stand-in for Telerik's spreadsheet document library: a reader/writer of a workbook file format.
using System.Collections.Generic;
using System.IO;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders
{
    public interface IWorkbookFormatProvider
    {
        string Name { get; }

        string FilesDescription { get; }

        string[] SupportedExtensions { get; }

        bool CanImport { get; }

        bool CanExport { get; }

        Workbook Import(Stream input);

        void Export(Workbook workbook, Stream output);
    }
}
