/*
 * Previews plain-text documents in a rich text box that the view supplies through an attached
 * property. The property change handler stores the box in a static field shared by every instance
 * of this class. Both load paths read the text into a memory stream and import it into that box
 * with the plain-text format provider. Cloud files come from the inherited downloaded detail and
 * local files from the inherited path, and Cleanup clears the shared box.
 */
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.FormatProviders.Txt;

namespace EvraTo.Framework.Common.Module.ViewModel.Documents
{
    public partial class TextDocumentDetailPreviewerViewModel : DocumentDetailPreviewerViewModel
    {
        public static readonly DependencyProperty RichTextBoxProperty =
            DependencyProperty.RegisterAttached("RichTextBox", typeof(RadRichTextBox), typeof(TextDocumentDetailPreviewerViewModel),
            new FrameworkPropertyMetadata(OnRichTextBoxChanged));

        private static RadRichTextBox richTextBox = null;

        public TextDocumentDetailPreviewerViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string ettId, EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory documentCategory, string datId, string localFilePath)
            : base(navigationContext, ettId, documentCategory, datId, localFilePath)
        {
        }

        /// <summary>
        /// Keeps the rich text box the view attaches, so that previews load into it.
        /// </summary>
        private static void OnRichTextBoxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Keeps whichever box was attached last, on any element. The as cast yields null for a
            // null value or a value of another type, which clears the field.
            richTextBox = e.NewValue as RadRichTextBox;
        }

        /// <summary>
        /// Standard getter for the attached property; it reads the value stored on the given
        /// element.
        /// </summary>
        public static RadRichTextBox GetRichTextBox(DependencyObject element)
        {
            return (RadRichTextBox)element.GetValue(RichTextBoxProperty);
        }

        #region Load Attachment File
        public override async Task LoadDocumentPreview(bool isLocalFile)
        {
            // Local files return at once here; they load through LoadLocalDocumentPreview instead.
            if (isLocalFile)
            {
                return;
            }
            AddIsBusy();
            // Errors in the copy or the import are swallowed and leave the previous content in
            // place. The finally block always clears the busy state.
            try
            {
                TxtFormatProvider provider = null;
                if (_cloudFileDetail != null && _cloudFileDetail.DocumentByteStream != null)
                {
                    using (var ms = new MemoryStream())
                    {
                        // Copies the downloaded stream into memory and rewinds it, so the import
                        // starts at the first byte.
                        await _cloudFileDetail.DocumentByteStream.CopyToAsync(ms);
                        ms.Position = 0;
                        using (var reader = new StreamReader(ms))
                        {
                            provider = new TxtFormatProvider();
                            richTextBox.Document = provider.Import(ms);
                        }
                    }
                }
            }
            catch (System.Exception) { }
            finally { RemoveIsBusy(); }
        }

        public override void LoadLocalDocumentPreview()
        {
            // Does nothing for a blank path or a file that does not exist.
            if (!string.IsNullOrWhiteSpace(_localFilePath) && System.IO.File.Exists(_localFilePath))
            {
                TxtFormatProvider provider = null;
                // FileShare.ReadWrite lets the open succeed while another process has the file open.
                using (var fileStream = new FileStream(_localFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (var ms = new MemoryStream())
                    {
                        // The whole file is copied into memory and rewound before the import reads
                        // it.
                        fileStream.CopyTo(ms);
                        ms.Position = 0;
                        fileStream.Position = 0;
                        provider = new TxtFormatProvider();
                        richTextBox.Document = provider.Import(ms);
                    }
                }
            }
        }
        #endregion Load Attachment File
        /// <summary>
        /// Clearing the static box affects every instance of this previewer, not only this one.
        /// </summary>
        public override void Cleanup()
        {
            if (richTextBox != null)
            {
                richTextBox = null;
            }
            base.Cleanup();
        }
    }
}
