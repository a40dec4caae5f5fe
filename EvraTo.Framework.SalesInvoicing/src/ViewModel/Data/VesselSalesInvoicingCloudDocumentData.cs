/*
 * Wraps selected file paths as sales invoice cloud document uploads, and caps how much can be
 * attached. The constructor passes the PDF filter to the base class and sends add requests through
 * ExecuteAdd. ExecuteAdd keeps a running total of megabytes added, and only batches within the
 * limits reach the base add. Initialise must run before OnItemCreation, so that each new wrapper
 * gets the company and invoice ids.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public class VesselSalesInvoicingCloudDocumentData : BaseAttachmentViewModel
    {
        private string _accountingCompanyId;
        private string _invoiceId;
        private double _sizeOfDocumentsAdded;

        /// <summary>
        /// sizeOfDocumentsAdded is the number of megabytes already attached, and it seeds the
        /// running total.
        /// </summary>
        public VesselSalesInvoicingCloudDocumentData(INavigationContext context, object parameter, List<string> files, System.Action cancelAction, System.Action closeAfterSaveAction, double sizeOfDocumentsAdded) : base(context, cancelAction, closeAfterSaveAction, files, parameter, VesselSalesInvoicingCloudDocumentWrapper.GetDialogParameters(true).Filter)
        {
            _sizeOfDocumentsAdded = sizeOfDocumentsAdded;
            ExecuteAddAction = ExecuteAdd;
        }

        public override void Initialise(object parameter)
        {
            // If parameter is not a dictionary, both ids stay null and each wrapper is created
            // without them.
            var parameters = parameter as Dictionary<string, object>;
            if (parameters != null)
            {
                _accountingCompanyId = (string)parameters["AccountingCompanyId"];
                _invoiceId = (string)parameters["InvoiceId"];
            }
            // The ids are read before base.Initialise, so they are already set if that call
            // creates items.
            base.Initialise(parameter);
        }

        public override IEnumerable<IDocumentUpload> OnItemCreation(IEnumerable<string> files)
        {
            var collection = new SpecialisedObservableCollection<VesselSalesInvoicingCloudDocumentWrapper>(NavigationContext, files.Select(x => new VesselSalesInvoicingCloudDocumentWrapper(NavigationContext, _accountingCompanyId, _invoiceId, x)));
            collection.ToList().ForEach(x =>
                    {
                        x.SetStartMarkDirty();
                    });
            return collection;
        }

        private void ExecuteAdd(List<string> files)
        {
            // Each value is the file length divided by 1048576, which gives megabytes. This query
            // is lazy, so every Sum and ToList below reads the file lengths again.
            var fileSizes = files.Select(n => new { size = new System.IO.FileInfo(n).Length / 1048576d });

            // Say 3 MB is already added and this batch is 4 + 2.5 MB: 9.5 ≤ 10, so it is accepted
            // and the total becomes 9.5. The count limit applies to this batch only, not to files
            // added earlier.
            if (fileSizes.Sum(x => x.size) + _sizeOfDocumentsAdded <= 10d && !(fileSizes.ToList().Count > 10))
            {
                base.ExecuteAdd(files);
                _sizeOfDocumentsAdded += fileSizes.Sum(x => x.size);
            }
            else
            {
                // Both checks are repeated, so a batch that breaks both limits shows both
                // warnings.
                if (fileSizes.Sum(x => x.size) + _sizeOfDocumentsAdded > 10d)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Cannot attach documents whose cumulative size more than 10 Mb.");
                }
                if (fileSizes.ToList().Count > 10)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, $"Cannot upload more than {10} files.");
                }
            }
        }

        protected override void Save()
        {
            // A save requested while busy is ignored.
            if (!IsBusy)
            {
                base.Save();
            }
        }
    }
}
