/*
 * Holds the state of a document preview: its name, image or PDF source, path, upload date and file
 * size.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Documents.Fixed;
using System;
using System.Windows.Media;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Documents
{
    public partial class CompanyMaintainerDocumentPreviewViewModel : BaseViewModel
    {
        #region Fields

        private string _documentName;
        private bool _isImage;
        private bool _hasDocument;
        private string _documentPath;
        private ImageSource _documentImage;
        private string _pdfDocumentPath;
        private FixedDocumentStreamSource _pdfDocument;
        private DateTime? _uploadedOn;
        private string _fileSize;

        #endregion

        /// <summary>
        /// Resets the preview to empty, setting both flags to false and sources, paths and metadata
        /// to null, before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            DocumentImage = null;
            IsImage = false;
            HasDocument = false;

            DocumentPath = null;
            DocumentImage = null;
            PdfDocumentPath = null;
            PdfDocument = null;
            UploadedOn = null;
            FileSize = null;

            base.Cleanup();
        }
    }
}
