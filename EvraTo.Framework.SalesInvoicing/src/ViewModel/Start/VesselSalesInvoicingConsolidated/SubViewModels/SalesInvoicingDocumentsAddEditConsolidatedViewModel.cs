/*
 * Hosts the add-attachments dialog for a consolidated sales invoice. Refresh reads the caller's
 * dictionary and filters the chosen file names through the wrapper's upload check using the
 * document filter. It then hands the accepted names, the full parameter and its own Close and
 * CloseAfterSave callbacks to a new SalesInvoicingCloudDocumentConsolidatedData. If no file passes
 * the check, the dialog closes at once.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using System.Collections.Generic;
using System.Linq;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicingConsolidated.SubViewModels
{
    public class SalesInvoicingDocumentsAddEditConsolidatedViewModel : BaseNavigationViewModel
    {
        SalesInvoicingCloudDocumentConsolidatedData _attachment;
        public SalesInvoicingCloudDocumentConsolidatedData Attachment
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

        public SalesInvoicingDocumentsAddEditConsolidatedViewModel()
            : base("Add Attachments", "Add Attachments", null)
        {

        }

        /// <summary>
        /// Every key is optional, and a missing key leaves its default, for example a size of 0 and
        /// an empty filter. A key that is present but holds a value of another type makes the
        /// direct cast throw.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> input = parameter as Dictionary<string, object>;
                string invoiceId = null;
                List<string> filenames = null;
                string accountingCompanyId = null;
                Action<string> refreshList = null;
                double sizeOfDocumentsAdded = 0;
                var filter = "";

                if (input.ContainsKey("InvoiceId"))
                {
                    invoiceId = input["InvoiceId"].ToString();
                }
                if (input.ContainsKey("Filenames"))
                {
                    filenames = (List<string>)input["Filenames"];
                }
                if (input.ContainsKey("AccountingCompanyId"))
                {
                    accountingCompanyId = input["AccountingCompanyId"].ToString();
                }
                if (input.ContainsKey("RefreshList"))
                {
                    refreshList = (Action<string>)input["RefreshList"];
                }
                if (input.ContainsKey("SizeOfDocumentsAdded"))
                {
                    sizeOfDocumentsAdded = (double)input["SizeOfDocumentsAdded"];
                }
                if (input.ContainsKey("DocumentFilter"))
                {
                    filter = (string)input["DocumentFilter"];
                }


                List<string> CanUploadFilenames = null;
                if (filenames != null)
                {
                    CanUploadFilenames = SalesInvoicingCloudDocumentConsolidatedWrapper.CanUploadFiles(filenames.ToArray(), filter);
                    // Empties the caller's own list after filtering, since the same List instance
                    // came in through the dictionary.
                    filenames.Clear();
                }

                // With no file names, or none accepted, the dialog closes without creating an
                // Attachment.
                if (CanUploadFilenames != null && CanUploadFilenames.Any())
                {
                    Attachment = new SalesInvoicingCloudDocumentConsolidatedData(NavigationContext, parameter, CanUploadFilenames, Close, CloseAfterSave, sizeOfDocumentsAdded, filter);
                }
                else
                {
                    Close();
                }
            }
            // Runs even when the dialog was just closed above.
            base.Refresh(parameter);
        }

        /// <summary>
        /// Also blocks closing while the navigation context is busy, and whenever there is no
        /// navigation context at all.
        /// </summary>
        public override bool CanClose()
        {
            return base.CanClose() && NavigationContext != null && !NavigationContext.IsBusy;
        }

        /// <summary>
        /// Lets the attachment data release its own resources before the reference is dropped.
        /// </summary>
        public override void Cleanup()
        {
            if (_attachment != null)
            {
                _attachment.Cleanup();
                _attachment = null;
            }
            base.Cleanup();
        }
    }
}
