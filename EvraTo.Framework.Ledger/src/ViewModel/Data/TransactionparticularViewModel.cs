/*
 * Holds the particulars of one ledger transaction shown on screen: its description, journal type,
 * date, voucher and pay run numbers, and whether it is an invoice. Values arrive through the
 * constructor. The number and invoice properties have private setters, so they stay fixed after
 * construction.
 */
using System;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class TransactionparticularViewModel
    {
        #region-----------------------fields---------------------------

        private string _journalType;
        private string _description;
        private DateTime? _date;
        private bool _hasInvoice;
        #endregion--------------------fields end----------------------

        #region---------------------property----------------------------

        public string JournalType
        {
            get
            {
                return _journalType;
            }
            set
            {
                _journalType = value;
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        public DateTime? Date
        {
            get
            {
                return _date;
            }
            set
            {
                _date = value;
            }
        }

       
        public string VoucherNumber { get; private set; }
       
        public string PayrunNumber { get; private set; }

        public bool HasInvoice
        {
            get
            {
                return _hasInvoice;
            }
           private set
            {
                _hasInvoice = value;
            }
        }
#endregion------------------property end--------------------------
        public TransactionparticularViewModel(string description, string type, DateTime? date, string voucherNumber, string journalCategory,string payRunNumber)
        {
            Description = description;
            JournalType = type;
            Date = date;
            // A null pay run number is stored as an empty string so that readers need no null
            // check. VoucherNumber is stored as given.
            PayrunNumber = payRunNumber == null ? string.Empty : payRunNumber;
            VoucherNumber = voucherNumber;
            if (journalCategory != null)
            {
                // Matches exactly "Invoice" after trimming, with ordinal and case-sensitive
                // comparison, so "invoice" gives false. A null category leaves HasInvoice false.
                HasInvoice = journalCategory.Trim().Equals("Invoice");
            }
           
        }
    }
}
