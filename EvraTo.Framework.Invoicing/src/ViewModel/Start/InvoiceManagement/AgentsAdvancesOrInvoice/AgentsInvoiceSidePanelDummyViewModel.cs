/*
 * Holds a voucher number, reference number, amount, paid date, port and voyage number as bindable
 * properties, each raising a change notification through Set only when its value changes.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.AgentsAdvancesOrInvoice
{
    public class AgentsInvoiceSidePanelDummyViewModel : BaseViewModel
    {
        #region Parameters
        private string _voucherNo;
        private string _referenceNo;
        /// <summary>
        /// Held as an int, so only whole amounts fit; assigning a decimal needs an explicit
        /// conversion.
        /// </summary>
        private int _amount;
        private DateTime? _paidDate;
        private string _port;
        private string _voyageNo;
        #endregion #Parameters

        #region Properties
        public string VoucherNo
        {
            get { return _voucherNo; }
            set { Set(() => VoucherNo, ref _voucherNo, value); }
        }

        public string ReferenceNo
        {
            get { return _referenceNo; }
            set { Set(() => ReferenceNo, ref _referenceNo, value); }
        }

        public int Amount
        {
            get { return _amount; }
            set { Set(() => Amount, ref _amount, value); }
        }

        /// <summary>
        /// Nullable, so a row can carry no paid date at all.
        /// </summary>
        public DateTime? PaidDate
        {
            get { return _paidDate; }
            set { Set(() => PaidDate, ref _paidDate, value); }
        }

        public string Port
        {
            get { return _port; }
            set { Set(() => Port, ref _port, value); }
        }

        public string VoyageNo
        {
            get { return _voyageNo; }
            set { Set(() => VoyageNo, ref _voyageNo, value); }
        }
        #endregion #Properties
    }
}
