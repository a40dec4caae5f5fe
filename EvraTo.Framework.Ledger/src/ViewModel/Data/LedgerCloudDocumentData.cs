/*
 * Handles attachments for a general ledger voucher, passing a file-type filter string to the base
 * and turning chosen files into ledger cloud document wrappers tied to that voucher. Initialise
 * reads the company id, voucher number and voucher header from a dictionary parameter before base
 * initialisation. Those values are then available when OnItemCreation builds the wrappers. Adding
 * is blocked when a voucher header was supplied, and Save does nothing while busy.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Start;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class LedgerCloudDocumentData : BaseAttachmentViewModel
    {

        #region Members
        private string _accountingCompanyId;
        private string _voucherNumber;
        private GeneralLedgerVoucherHeaderViewModel _voucherHeader;

        #endregion

        /// <summary>
        /// The filter lists each extension on its own and then all of them together under All
        /// Files.
        /// </summary>
        public LedgerCloudDocumentData(INavigationContext context, object parameter, List<string> files, System.Action closeAction) 
            : base(context, closeAction, null, files, parameter, "Text Files (.txt)|*.txt|Pdf Files (*.pdf)|*.pdf|bmp files (.bmp)|*.bmp|png files (.png)|*.png|CSV Files (.csv)|*.csv|GIF Files (.gif)|*.gif|JPEG Files (.jpeg)|*.jpeg|JPG Files (.jpg)|*.jpg|Excel Files (.xlsx)|*.xlsx|Word Document Files (.docx)|*.docx|Word Document Files (.doc)|*.doc|Excel Files (.xls)|*.xls|Mail Message Files (.msg)|*.msg|All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png;*.msg")
        {            
           
        }

        public override void Initialise(object parameter)
        {
            var args = parameter as Dictionary<string, object>;

            if (args != null)
            {
                // A dictionary missing any of these three keys throws KeyNotFoundException, and a
                // value of another type fails the cast. A parameter that is not a dictionary
                // leaves all three fields unset.
                _accountingCompanyId = (string)args["CoyId"];
                _voucherNumber = (string)args["VoucherNo"];
                _voucherHeader = (GeneralLedgerVoucherHeaderViewModel)args["VoucherHeader"];
            }

            base.Initialise(parameter);
        }

        public override IEnumerable<IDocumentUpload> OnItemCreation(IEnumerable<string> files)
        {
            // Each file path becomes a wrapper carrying the company id, voucher number and voucher
            // header stored by Initialise.
            var cloudDocuments =
                new SpecialisedObservableCollection<Start.AttachmentsAndNotes.LedgerCloudDocumentWrapper>(NavigationContext, files.Select(x => new Start.AttachmentsAndNotes.LedgerCloudDocumentWrapper(NavigationContext, _accountingCompanyId, _voucherNumber, _voucherHeader, x)));

            cloudDocuments.ToList().ForEach(x =>
            {
                // Every new wrapper is flagged with SetStartMarkDirty before the collection is
                // returned.
                x.SetStartMarkDirty();
            });

            return cloudDocuments;
        }

        protected override bool CanAdd()
        {
            // A voucher header given at initialisation disables adding, whatever the base allows.
            return base.CanAdd() && _voucherHeader == null;
        }

        protected override void Save()
        {
            // While the view model is busy, Save returns without calling the base save.
            if (!IsBusy)
            {
                base.Save();
            }
        }
    }
}
