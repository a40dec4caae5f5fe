/*
 * Loads a PDF into a RadFixedDocument for preview, from a local file or from a cloud byte stream.
 * It can then jump to a bookmark whose title contains a given text. The view hands over its
 * RadPdfViewer through an attached property. That property's change callback stores the viewer in
 * a static field used by the bookmark step. The bookmark step runs its commands on that viewer, so
 * the viewer needs to be attached before LoadDocumentPreview reaches that step.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Documents
{
    using System.IO;
    using System.Threading.Tasks;
    using System.Windows;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Documents.Fixed.FormatProviders;
    using Telerik.Windows.Documents.Fixed.FormatProviders.Pdf;
    using Telerik.Windows.Documents.Fixed.FormatProviders.Pdf.Import;
    using Telerik.Windows.Documents.Fixed.Model;
    using Telerik.Windows.Documents.Fixed.Model.Navigation;
    using System.Linq;
    using EvraTo.DataServices.Shared.Enumerations.Document;
    using EvraTo.Framework.Common.Services;
    using ViewModelBase;

    public partial class PdfDocumentDetailPreviewerViewModel : DocumentDetailPreviewerViewModel
    {
        /// <summary>
        /// Whenever this value changes on any element, OnRadPdfViewerChanged stores the new viewer
        /// in the static pdfViewer field.
        /// </summary>
        public static readonly DependencyProperty RadPdfViewerProperty =
            DependencyProperty.RegisterAttached("RadPdfViewer", typeof(RadPdfViewer), typeof(PdfDocumentDetailPreviewerViewModel),
                new FrameworkPropertyMetadata(OnRadPdfViewerChanged));

        public bool IsPdfViewable
        {
            get => _isPdfViewable;
            set => Set(() => IsPdfViewable, ref _isPdfViewable, value);
        }

        public RadFixedDocument PdfDocument
        {
            get => _pdfDocument;
            set => Set(() => PdfDocument, ref _pdfDocument, value);
        }
        /// <summary>
        /// Starts as true.
        /// </summary>
        private bool _isPdfViewable = true;
        private string _bookmarkTitle;
        private RadFixedDocument _pdfDocument;

        public PdfDocumentDetailPreviewerViewModel(INavigationContext navigationContext, string ettId, DocumentCategory docCategory, string datId, string localFilePath, string bookmarkTitle)
            : base(navigationContext, ettId, docCategory, datId, localFilePath)
        {
            _bookmarkTitle = bookmarkTitle;
        }
        /// <summary>
        /// This is static, so every instance shares it and the most recently attached viewer wins.
        /// </summary>
        private static RadPdfViewer pdfViewer = null;

        public override async Task LoadDocumentPreview(bool isLocalFile)
         {
            // OnDemand reading parses pages as they are needed. CopyStream lets the imported
            // document stay usable after the using blocks dispose the stream it came from.
            var settings = new PdfImportSettings
            {
                ReadingMode = ReadingMode.OnDemand,
                CopyStream = true,
                UseOldRendering = true
            };

            var provider = new PdfFormatProvider
            {
                ImportSettings = settings
            };

            if (isLocalFile)
            {
                // FileShare.ReadWrite lets the file open even while another process has it open
                // for writing.
                using (FileStream localPdfFileStream = new FileStream(_localFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        // The whole file is copied into memory, and Position is reset so Import
                        // reads from the first byte.
                        localPdfFileStream.CopyTo(memoryStream);
                        memoryStream.Position = 0;
                        localPdfFileStream.Position = 0;
                        PdfDocument = provider.Import(memoryStream);
                    }
                }
            }
            else if (_cloudFileDetail != null && _cloudFileDetail.DocumentByteStream != null)
            {

                using (MemoryStream memoryStream = new MemoryStream())
                {
                    // The cloud stream is copied asynchronously into memory. With no cloud detail
                    // or stream, PdfDocument stays unchanged.
                    await _cloudFileDetail.DocumentByteStream.CopyToAsync(memoryStream);
                    memoryStream.Position = 0;
                    using (StreamReader reader = new StreamReader(memoryStream))
                    {
                        PdfDocument = provider.Import(memoryStream);
                    }
                }
            }

            //Apply navigation to bookmark
            if (!string.IsNullOrWhiteSpace(_bookmarkTitle) && PdfDocument != null && PdfDocument.Bookmarks != null && PdfDocument.Bookmarks.Any())
            {
                // ToUpper on both sides makes this a case-insensitive substring match, and the
                // first matching bookmark in order wins. For example, "safety" matches a bookmark
                // titled "2. Safety Procedures".
                var item = PdfDocument.Bookmarks.FirstOrDefault(x => x.Title.ToUpper().Contains(_bookmarkTitle.ToUpper()));
                // Both commands run on the shared static viewer rather than on this instance's own
                // document binding.
                pdfViewer.CommandDescriptors.ActivateBookmarkItemCommandDescriptor.Command.Execute(item);
                pdfViewer.CommandDescriptors.SyncCurrentBookmarkItemCommandDescriptor.Command.Execute(item);

            }
        }

        /// <summary>
        /// Keeps the PDF viewer the view attaches, so that bookmark commands run against it.
        /// </summary>
        private static void OnRadPdfViewerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            pdfViewer = e.NewValue as RadPdfViewer;
        }

        public static RadPdfViewer GetRadPdfViewer(DependencyObject element)
        {
            // Reads the viewer attached to the given element. The cast fails if some other type
            // was stored there.
            return (RadPdfViewer)element.GetValue(RadPdfViewerProperty);
        }

        public override void Cleanup()
        {
            // Releases the imported document before base cleanup runs.
            if (_pdfDocument != null)
            {
                _pdfDocument = null;
            }
            base.Cleanup();
        }
    }
}
