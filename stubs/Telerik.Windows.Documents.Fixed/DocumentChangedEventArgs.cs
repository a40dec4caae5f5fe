// Stand-in for Telerik's fixed-document library: the old and new document when a viewer's document changes.
using System;
using Telerik.Windows.Documents.Fixed.Model;

namespace Telerik.Windows.Documents.Fixed
{
    public class DocumentChangedEventArgs : EventArgs
    {
        public DocumentChangedEventArgs(RadFixedDocument oldDocument, RadFixedDocument newDocument)
        {
            OldDocument = oldDocument;
            NewDocument = newDocument;
        }

        public RadFixedDocument OldDocument { get; }

        public RadFixedDocument NewDocument { get; }
    }
}
