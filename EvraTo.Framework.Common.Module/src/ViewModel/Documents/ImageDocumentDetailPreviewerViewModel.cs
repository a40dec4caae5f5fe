/*
 * Builds a RadBitmap preview of an image attachment. LoadDocumentPreview takes either the file at
 * the inherited local path or the inherited cloud file's byte stream, passes it to
 * SharedFunctions.GetImage and assigns the wrapped result to Image, which raises a property
 * change. Cleanup drops the image and the item collection, then runs the base cleanup.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Documents
{
    using System.IO;
    using System.Threading.Tasks;
    using System.Windows;

    using Helper.Data.Interface;
    using Model;
    using Telerik.Windows.Media.Imaging;
    using Attachments;
    using EvraTo.DataServices.Shared.Enumerations.Document;
    using ViewModelBase;

    /// <summary>
    /// Shows an image attachment as a RadBitmap, read from a local file or from the cloud file's
    /// byte stream.
    /// </summary>
    internal class ImageDocumentDetailPreviewerViewModel : DocumentDetailPreviewerViewModel
    {
        private RadBitmap _image;
        private IControlInstanceProvider _imageEditorUI;
        /// <summary>
        /// This class never fills this collection itself; Cleanup cleans it up and drops it.
        /// </summary>
        private DocumentDetailCollectionViewModel _items;

        public RadBitmap Image
        {
            get => _image;
            set => Set(() => Image, ref _image, value);
        }

        public IControlInstanceProvider ImageEditorUI
        {
            get => _imageEditorUI;
            set => Set(() => ImageEditorUI, ref _imageEditorUI, value);
        }

        public DocumentDetailCollectionViewModel Items
        {
            get => _items;
            set => Set(() => Items, ref _items, value);
        }

        public ImageDocumentDetailPreviewerViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string ettId, EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory documentCategory, string datId, string localFilePath)
            : base(navigationContext, ettId, documentCategory, datId, localFilePath)
        {
        }

        /// <summary>
        /// When neither source is available, Image keeps its previous value.
        /// </summary>
        public override async Task LoadDocumentPreview(bool isLocalFile)
        {
            // A local file path takes precedence over the cloud stream.
            if (isLocalFile)
            {
                // FileShare.ReadWrite lets the open succeed while another process has the file
                // open.
                using (FileStream localPdfFileStream = new FileStream(_localFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    // The bitmap is built while the stream is still open, and the file is closed
                    // when the using block ends.
                    Image = new RadBitmap(SharedFunctions.GetImage(localPdfFileStream));
                }
            }
            else if (_cloudFileDetail != null && _cloudFileDetail.DocumentByteStream != null)
            {
                // The cloud stream is passed from its current position and is not disposed here.
                Image = new RadBitmap(SharedFunctions.GetImage(_cloudFileDetail.DocumentByteStream));
            }
        }

        public override void Cleanup()
        {
            if (_image != null)
            {
                // Only the reference is dropped; the bitmap is not disposed here.
                _image = null;
            }

            if (_items != null)
            {
                _items.Cleanup();
                _items = null;
            }
            // Base cleanup runs last, after this class has released its own fields.
            base.Cleanup();
        }
    }
}
