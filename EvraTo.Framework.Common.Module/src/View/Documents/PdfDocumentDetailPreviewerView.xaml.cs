/*
 * Adjusts a Telerik PDF viewer each time its document changes. The handler clears the page mode on
 * the loaded document, then runs the viewer's bookmark sync command when it is available.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Fixed;
using Telerik.Windows.Documents.Fixed.Model;
using Telerik.Windows.Documents.Fixed.Model.Common;

namespace EvraTo.Framework.Common.Module.View.Documents
{
    /// <summary>
    /// Interaction logic for PdfDocumentDetailPreviewerView.xaml
    /// </summary>
    public partial class PdfDocumentDetailPreviewerView : UserControl
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PdfDocumentDetailPreviewerView"/> class.
		/// </summary>
		public PdfDocumentDetailPreviewerView()
		{
			this.InitializeComponent();
		}

		#region [Private Events]

		/// <summary>
		/// Runs on every document change, so the settings apply to each newly loaded document
		/// rather than only once after construction.
		/// </summary>
		private void PdfViewerDocument_DocumentChanged(object sender, DocumentChangedEventArgs e)
		{
			if (this.PdfViewerDocument != null)
			{
				// The viewer can hold no document, so the page mode is set only when one is
				// present.
				if (this.PdfViewerDocument.Document != null)
				{
					// UseNone is the PDF page mode that opens without outline or thumbnail panes.
					this.PdfViewerDocument.Document.PageMode = PageMode.UseNone;
				}

				// Every step of the descriptor chain is checked, since any of them may be null.
				if (this.PdfViewerDocument.CommandDescriptors != null &&
					this.PdfViewerDocument.CommandDescriptors.SyncCurrentBookmarkItemCommandDescriptor != null &&
					this.PdfViewerDocument.CommandDescriptors.SyncCurrentBookmarkItemCommandDescriptor.Command != null)
				{
					// To close the bookmark view, that open by default.
					this.PdfViewerDocument.CommandDescriptors.SyncCurrentBookmarkItemCommandDescriptor.Command.Execute(null);
				}
			}
		}

		#endregion [End Private Events]
	}
}
