/*
 * Prepares a batch of files for upload as supporting documents of a sales invoice. RefreshAsync
 * takes the allowed extension list from the parameter dictionary or fetches it from the document
 * service. It then checks the passed filenames against that list and either builds the attachment
 * data object for the files that remain or closes at once when none remain. The attachment object
 * receives Close and CloseAfterUpload as callbacks, and the latter reports the uploaded document
 * count to the invoice list before closing. Cleanup releases the attachment object.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.Model;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using GalaSoft.MvvmLight.Messaging;
using System.Linq;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.Attachment
{
    public class AddEditAttachmentDialogViewModel : BaseNavigationViewModel
    {
        #region Constructor

        public AddEditAttachmentDialogViewModel()
            : base(@"Add Attachments", @"Add Attachments", new ResourceIcon("NotesGeometry"))
        {

        }

        #endregion

        #region Declaration and Properties
      
        /// <summary>
        /// Created in RefreshAsync only when at least one file passes the extension check; Cleanup
        /// releases it and clears the field.
        /// </summary>
        private SalesInvoicingSupportingDocumentData _attachment;
        public SalesInvoicingSupportingDocumentData Attachment
        {
            get { return _attachment; }
            set { Set(() => Attachment, ref _attachment, value); }
        }
        #endregion

        #region Inherited Methods

        /// <summary>Performs an asynchronous refresh operation</summary>
        /// <param name="parameter">The parameter for performing the refresh operation. This parameter is defined by the inhereted class</param>
        public override async Task RefreshAsync(object parameter)
        {
            // A parameter that is not a dictionary skips all setup and goes straight to the base
            // refresh.
            if (parameter is Dictionary<string, object> param)
            {
                List<CloudEntityExtensionDetail> attachmentTypes = null;
                var transformedAttachmentTypes = "";

                if (param.ContainsKey("CloudEntityExtensionDetail") && param["CloudEntityExtensionDetail"] is List<CloudEntityExtensionDetail>)
                {
                    attachmentTypes = param["CloudEntityExtensionDetail"] as List<CloudEntityExtensionDetail>;
                }
                else
                {
                    // Fetched only when the caller did not supply the extension list in the
                    // dictionary.
                    attachmentTypes = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("GLAS00000146", null, CreateCurrentCancelationToken());
                }

                if (attachmentTypes != null && attachmentTypes.Any())
                {
                    foreach (var ext in attachmentTypes)
                    {
                        transformedAttachmentTypes = transformedAttachmentTypes + ext.DetName + "|*" + ext.DetExtension + "|";
                    }

                    transformedAttachmentTypes = transformedAttachmentTypes.Trim('|');
                }


                // Filenames must be present and hold a List<string>; a missing key throws and any
                // other type fails the cast.
                var attachmentFilenames = (List<string>)param["Filenames"];
                var coyId = (string)param["AccountingCompanyId"];
                var invoiceId = (string)param["InvoiceId"];


                // The returned list, not the original names, becomes the file set handed to the
                // attachment object.
                var fileNameList = SalesInvoicingSupportingDocumentWrapper.CanUploadFiles(attachmentFilenames.ToArray(), attachmentTypes);

                // Clears the caller's list in place, so the dictionary's Filenames entry is empty
                // after this refresh.
                attachmentFilenames.Clear();

                if (fileNameList != null && fileNameList.Any())
                {
                    attachmentFilenames = fileNameList;
                    Attachment = new SalesInvoicingSupportingDocumentData(NavigationContext, parameter, attachmentFilenames, Close, "GLAS00000146", CloseAfterUpload);
                }
                else
                {
                    // When no file is acceptable, the dialog closes without creating Attachment.
                    Close();
                }

                attachmentTypes = null;
                transformedAttachmentTypes = null;
                attachmentFilenames = null;

                coyId = null;
                invoiceId = null;

                fileNameList = null;
            }
            // Runs for every parameter, whether it is a dictionary or not.
            base.Refresh(parameter);
        }
        
        /// <summary>
        /// Tells the invoice list how many documents were uploaded to the invoice, then closes.
        /// </summary>
        private void CloseAfterUpload()
        {
            // Only wrappers whose UploadState is Uploaded are counted. With three of four
            // uploaded, the message carries DocumentCount 3 and the first uploaded item's
            // MatchedId as InvoiceId.
            var uploaded = Attachment.Items.OfType<SalesInvoicingSupportingDocumentWrapper>().Where(x => x.UploadState == UploadStates.Uploaded).ToList();
            if (uploaded.Any())
            {
                // Sent under RefreshDocumentCountOnUIToken, so only recipients registered with
                // that token receive it. Nothing is sent when no file was uploaded.
                Messenger.Default.Send(new SalesInvoiceDetail { InvoiceId = uploaded[0].MatchedId, DocumentCount = uploaded.Count }, Constant.RefreshDocumentCountOnUIToken);
            }

            // Closes whether or not any upload succeeded.
            CloseAfterSave();
        }

        /// <summary>Removes all resources being used</summary>
        public override void Cleanup()
        {
            // Cleans up the attachment object before the base class and nulls the field, so a
            // second Cleanup skips this step.
            if (_attachment != null)
            {
                _attachment.Cleanup();
                _attachment = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
