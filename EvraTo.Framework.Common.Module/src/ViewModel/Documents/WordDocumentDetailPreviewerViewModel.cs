/*
 * Previews Word documents in a rich text box attached from the view and kept in a static field
 * shared by all instances of this class. Both load paths copy the file, from the downloaded cloud
 * detail or from the local path, into a memory stream. The stream and its lower-cased extension
 * then go to SetDocument. Content matching the DOCX file type is imported directly, and content
 * matching the DOC type is first converted to DOCX with Aspose.Words. Any other extension leaves
 * the box unchanged, and Cleanup clears the shared box.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.FormatProviders.OpenXml.Docx;
using Aspose.Words;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.Framework.Common.Module.ViewModel.Documents
{
    public partial class WordDocumentDetailPreviewerViewModel : DocumentDetailPreviewerViewModel
    {
        public static readonly DependencyProperty RichTextBoxProperty =
            DependencyProperty.RegisterAttached("RichTextBox", typeof(RadRichTextBox), typeof(WordDocumentDetailPreviewerViewModel),
            new FrameworkPropertyMetadata(OnRichTextBoxChanged));

        private static RadRichTextBox richTextBox = null;

        public WordDocumentDetailPreviewerViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string ettId, EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory documentCategory, string datId, string localFilePath)
            : base(navigationContext, ettId, documentCategory, datId, localFilePath)
        {
        }

        /// <summary>
        /// Keeps the rich text box the view attaches, so that previews load into it.
        /// </summary>
        private static void OnRichTextBoxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Keeps whichever box was attached last, on any element. A null value or a value of
            // another type clears the field.
            richTextBox = e.NewValue as RadRichTextBox;
        }

        public static RadRichTextBox GetRichTextBox(DependencyObject element)
        {
            // Standard getter for the attached property; it reads the value stored on the given
            // element.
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
            string fileExtension;
            // Failures in the copy, the conversion or the import are swallowed. The finally block
            // always clears the busy state.
            try
            {
                // Nothing loads unless a downloaded stream is present.
                if (_cloudFileDetail != null && _cloudFileDetail.DocumentByteStream != null)
                {
                    using (var ms = new MemoryStream())
                    {
                        await _cloudFileDetail.DocumentByteStream.CopyToAsync(ms);
                        ms.Position = 0;
                        // Without a file name the extension cannot be known, so the preview is
                        // skipped.
                        if (!string.IsNullOrWhiteSpace(_cloudFileDetail.FileName))
                        {
                            // Lower-cased, so "Report.DOCX" yields ".docx" before it is compared
                            // with the file-type keys.
                            fileExtension = !string.IsNullOrWhiteSpace(_cloudFileDetail.FileName) ? System.IO.Path.GetExtension(_cloudFileDetail.FileName).ToLower() : null;
                            SetDocument(fileExtension, ms);
                        }               
                    }
                }
            }
            catch (Exception) { }
            finally { RemoveIsBusy(); }
        }

        public override void LoadLocalDocumentPreview()
        {
            // Does nothing for a blank path or a file that does not exist.
            if (!string.IsNullOrWhiteSpace(_localFilePath) && System.IO.File.Exists(_localFilePath))
            {
                using (var fileStream = new FileStream(_localFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (var ms = new MemoryStream())
                    {
                        fileStream.CopyTo(ms);
                        ms.Position = 0;
                        // The extension is taken from the local path and lower-cased in the same
                        // way as the cloud name.
                        string fileExtension =  !string.IsNullOrWhiteSpace(_localFilePath) ? System.IO.Path.GetExtension(_localFilePath).ToLower() : null;
                        SetDocument(fileExtension, ms);
                    }
                }
            }
        }

        /// <summary>
        /// Static because it writes to the static box. The incoming stream must already be rewound
        /// to its start.
        /// </summary>
        private static void SetDocument(string fileExtension, MemoryStream memoryStream)
        {
            DocxFormatProvider provider = new DocxFormatProvider();

            if (fileExtension == EnumsHelper.GetKeyValue(DocumentFileType.DOC))
            {
                using (var ms = new MemoryStream())
                {
                    // Aspose.Words loads the legacy document and saves it as DOCX into a second
                    // stream. That stream is rewound so the DOCX provider reads it from the start.
                    Aspose.Words.Document doc = new Aspose.Words.Document(memoryStream);
                    doc.Save(ms, SaveFormat.Docx);
                    ms.Position = 0;
                    richTextBox.Document = provider.Import(ms);
                }

            }
            else if (fileExtension == EnumsHelper.GetKeyValue(DocumentFileType.DOCX))
            {
                // The DOCX stream is imported as it is, with no conversion step.
                richTextBox.Document = provider.Import(memoryStream);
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
