/*
 * Prepares an attachment upload for a sales invoice from a parameter dictionary passed to Refresh.
 * The requested file names are filtered through CanUploadFiles. If any names remain, an attachment
 * data object is built from the whole parameter, those names, the size already added and the Close
 * and CloseAfterSave callbacks; otherwise the view closes at once. CanClose refuses while the
 * navigation context is busy or missing.
 */
namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing.SubViewModels
{
    using System.Linq;

    using Data;

    using EvraTo.Framework.Common.ViewModel;
    using System.Collections.Generic;

    public class VesselSalesInvoicingDocumentsAddEditViewModel : BaseNavigationViewModel
    {
        private VesselSalesInvoicingCloudDocumentData _attachment;

        #region Property

        public VesselSalesInvoicingCloudDocumentData Attachment
        {
            get
            {
                return _attachment;
            }

            set
            {
                Set(() => Attachment, ref _attachment, value);
            }
        }
        #endregion

        public VesselSalesInvoicingDocumentsAddEditViewModel()
            : base("Add Attachments", "Add Attachments")
        {
        }

        protected override void Refresh(object parameter)
        {
            var paramList = parameter as Dictionary<string, object>;

            if (paramList != null)
            {
                // Each of these keys must be present, or the indexer throws KeyNotFoundException.
                // The filter works on an array copy, so clearing the list below does not change
                // its result.
                var fileNames = (List<string>)paramList["Filenames"];
                var accountCompanyId = (string)paramList["AccountingCompanyId"];
                var invoiceId = (string)paramList["InvoiceId"];

                var uploadFileNames = VesselSalesInvoicingCloudDocumentWrapper.CanUploadFiles(fileNames.ToArray());

                var totalDocumentSize = (double)paramList["SizeOfDocumentsAdded"];

                // This empties the same list object that the caller put under "Filenames".
                fileNames.Clear();

                if (uploadFileNames != null && uploadFileNames.Any())
                {
                    fileNames = uploadFileNames;
                    Attachment = new VesselSalesInvoicingCloudDocumentData(this.NavigationContext, parameter, fileNames, this.Close, this.CloseAfterSave, totalDocumentSize);
                }
                else
                {
                    Close();
                }
            }

            base.Refresh(parameter);
        }

        public override bool CanClose()
        {
            return base.CanClose() && NavigationContext != null && !NavigationContext.IsBusy;
        }

        public override void Cleanup()
        {
            if (Attachment != null)
            {
                this.Attachment.Cleanup();
                this.Attachment = null;
            }

            base.Cleanup();
        }
    }
}
