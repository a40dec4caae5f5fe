/*
 * Holds an invoice id and a list of error strings for a request-approval screen, built with empty
 * strings and a null third argument for its navigation base.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public class DummyForRequestApprovalViewModel : BaseNavigationViewModel
    {
        #region Init
        public DummyForRequestApprovalViewModel() : base("", "", null)
        {
        }
        #endregion Init

        #region Properties

        #region _invoiceId
        private string _invoiceId;
        public string InvoiceId
        {
            get { return _invoiceId; }
            set { Set(() => InvoiceId, ref _invoiceId, value); }
        }
        #endregion _invoiceId

        #region _errorList
        /// <summary>
        /// ErrorList starts null. Only assigning a new list goes through Set, so adding to or
        /// removing from the current list in place never calls the setter.
        /// </summary>
        private List<string> _errorList;
        public List<string> ErrorList
        {
            get { return _errorList; }
            set { Set(() => ErrorList, ref _errorList, value); }
        }
        #endregion _errorList

        #endregion Properties
    }
}
