// Stand-in for Telerik's flow-document library: a paragraph of runs (internal model).
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Telerik.Windows.Documents.Model
{
    internal sealed class DocumentParagraph
    {
        public List<DocumentRun> Runs { get; } = new List<DocumentRun>();

        public TextAlignment Alignment { get; set; } = TextAlignment.Left;

        /// <summary>Left indent in device-independent pixels.</summary>
        public double LeftIndent { get; set; }

        public DocumentListType ListType { get; set; }

        public string Text => string.Concat(Runs.Select(r => r.Text));
    }
}
