// Stand-in for Telerik's flow-document library: a paragraph of runs (internal model).
using System.Collections.Generic;
using System.Linq;

namespace Telerik.Windows.Documents.Model
{
    internal sealed class DocumentParagraph
    {
        public List<DocumentRun> Runs { get; } = new List<DocumentRun>();

        public DocumentAlignment Alignment { get; set; } = DocumentAlignment.Left;

        /// <summary>Left indent in device-independent pixels.</summary>
        public double LeftIndent { get; set; }

        public DocumentListType ListType { get; set; }

        public string Text => string.Concat(Runs.Select(r => r.Text));
    }
}
