/*
 * Code-behind for a control hosting a Telerik PDF viewer named PdfViewerDocument. Each time the
 * viewer's document changes, the handler sets the page mode so no side panel is requested on open,
 * then syncs the current bookmark item.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Documents.Fixed.FormatProviders.Pdf;
using Telerik.Windows.Documents.Fixed.Model;
using Telerik.Windows.Documents.Fixed.Model.Data;
using EvraTo.Framework.Common.Module.ViewModel.MarineGuidanceDocumentMaintainer;

namespace EvraTo.Framework.Common.Module.View.MarineGuidanceDocumentMaintainer
{
    /// <summary>
    /// Interaction logic for UploadPurchGuidanceDocumentView.xaml
    /// </summary>
    public partial class UploadPurchGuidanceDocumentView : UserControl
    {
      
        public UploadPurchGuidanceDocumentView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs after every document change, including when the document is replaced or cleared.
        /// </summary>
        private void PdfViewerDocument_DocumentChanged(object sender, Telerik.Windows.Documents.Fixed.DocumentChangedEventArgs e)
        {
            // Guards against the event arriving before the named viewer field has been assigned by
            // InitializeComponent.
            if (PdfViewerDocument != null)
            {
                // Document is null when the viewer has been cleared, so the page mode is set only
                // for a loaded document.
                if (this.PdfViewerDocument.Document != null)
                {
                    this.PdfViewerDocument.Document.PageMode = Telerik.Windows.Documents.Fixed.Model.Common.PageMode.UseNone;
                }

                // Each link in the chain is checked so that a missing descriptor or command skips
                // the bookmark sync instead of throwing.
                if (this.PdfViewerDocument.CommandDescriptors != null && this.PdfViewerDocument.CommandDescriptors.SyncCurrentBookmarkItemCommandDescriptor != null && this.PdfViewerDocument.CommandDescriptors.SyncCurrentBookmarkItemCommandDescriptor.Command != null)
                {
                    // The command is executed without a parameter.
                    this.PdfViewerDocument.CommandDescriptors.SyncCurrentBookmarkItemCommandDescriptor.Command.Execute(null);
                }
            }
        }
    }
}
