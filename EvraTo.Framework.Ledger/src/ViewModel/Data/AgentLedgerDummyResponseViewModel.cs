/*
 * Holds one agent ledger invoice row for display and derives colour-coded status values from it.
 * Stored members are private fields behind properties that write through the base class's Set
 * helper. OverDueStatus compares DateInvoiceDue with today's date against the module's
 * AccountPayableOverdueThreshold setting. AgedDaysStatus sorts InvoiceAge into fixed bands at 30,
 * 60 and 90 days. Each description property reads its status property and turns it into text. None
 * of the derived members has a backing field, so each read recomputes it from the current clock
 * and field values.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Ledger.Model;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    /// <summary>
    /// Class represents the instance of <see cref="EvraTo.Framework.Ledger.ViewModel.Data.AgentLedgerDummyResponseViewModel"/> model
    /// </summary>
    public class AgentLedgerDummyResponseViewModel : BaseViewModel
    {
        /// <summary>
        /// Every stored property here has the same shape: the getter reads the private field
        /// directly, and the setter passes the field to Set with an expression lambda naming the
        /// property, so the name is checked at compile time.
        /// </summary>
        private string _documentId;
        /// <summary>
        /// Document Id
        /// </summary>
        public string DocumentId
        {
            get { return _documentId; }
            set { Set(() => DocumentId, ref _documentId, value); }
        }

        private string _accountingCompanyId;
        /// <summary>
        /// Accounting Company Id
        /// </summary>
        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set { Set(() => AccountingCompanyId, ref _accountingCompanyId, value); }
        }

        private string _vesselName;
        /// <summary>
        /// Name of Vessel
        /// </summary>
        public string VesselName 
        { 
            get { return _vesselName; } 
            set { Set(() => VesselName, ref _vesselName, value); } 
        }

        private string _supplierName;
        /// <summary>
        /// Name of Supplier
        /// </summary>
        public string SupplierName
        {
            get { return _supplierName; }
            set { Set(() => SupplierName, ref _supplierName, value); }
        }

        private string _supplierTypeDescription;
        /// <summary>
        /// Supplier Type Description
        /// </summary>
        public string SupplierTypeDescription
        {
            get { return _supplierTypeDescription; }
            set { Set(() => SupplierTypeDescription, ref _supplierTypeDescription, value); }
        }

        private string _currencyID;
        /// <summary>
        /// Currency ID
        /// </summary>
        public string CurrencyID
        {
            get { return _currencyID; }
            set { Set(() => CurrencyID, ref _currencyID, value); }
        }

        private decimal _amount;
        /// <summary>
        /// Amount
        /// </summary>
        public decimal Amount
        {
            get { return _amount; }
            set { Set(() => Amount, ref _amount, value); }
        }

        private decimal _amountBase;
        /// <summary>
        /// AmountBase
        /// </summary>
        public decimal AmountBase
        {
            get { return _amountBase; }
            set { Set(() => AmountBase, ref _amountBase, value); }
        }

        private string _accountNumber;
        /// <summary>
        /// Account Number
        /// </summary>
        public string AccountNumber
        {
            get { return _accountNumber; }
            set { Set(() => AccountNumber, ref _accountNumber, value); }
        }

        private string _voucherNumber;
        /// <summary>
        /// Voucher Number
        /// </summary>
        public string VoucherNumber
        {
            get { return _voucherNumber; }
            set { Set(() => VoucherNumber, ref _voucherNumber, value); }
        }

        private string _invoiceNumber;
        /// <summary>
        /// Invoice Number
        /// </summary>
        public string InvoiceNumber
        {
            get { return _invoiceNumber; }
            set { Set(() => InvoiceNumber, ref _invoiceNumber, value); }
        }

        private DateTime _dateInvoice;
        /// <summary>
        /// Date of Invoice
        /// </summary>
        public DateTime DateInvoice
        {
            get { return _dateInvoice; }
            set { Set(() => DateInvoice, ref _dateInvoice, value); }
        }

        /// <summary>
        /// Only OverDueStatus and OverDueStatusDescription read this value, but the setter calls
        /// Set for DateInvoiceDue alone, so nothing here announces a change to those two derived
        /// properties.
        /// </summary>
        private DateTime _dateInvoiceDue;
        /// <summary>
        /// Date of Invoice Due
        /// </summary>
        public DateTime DateInvoiceDue
        {
            get { return _dateInvoiceDue; }
            set { Set(() => DateInvoiceDue, ref _dateInvoiceDue, value); }
        }

        /// <summary>
        /// Feeds AgedDaysStatus and AgedDaysDescription, yet the setter calls Set only for
        /// InvoiceAge, so those derived values are seen again only when re-read.
        /// </summary>
        private int _invoiceAge;
        /// <summary>
        /// Invoice Age
        /// </summary>
        public int InvoiceAge
        {
            get { return _invoiceAge; }
            set { Set(() => InvoiceAge, ref _invoiceAge, value); }
        }

        private DateTime _datePostedLedger;
        /// <summary>
        /// Date when ledger is posted
        /// </summary>
        public DateTime DatePostedLedger
        {
            get { return _datePostedLedger; }
            set { Set(() => DatePostedLedger, ref _datePostedLedger, value); }
        }

        private string _voucherType;
        /// <summary>
        /// Voucher Type
        /// </summary>
        public string VoucherType
        {
            get { return _voucherType; }
            set { Set(() => VoucherType, ref _voucherType, value); }
        }

        private DateTime _datePaidLedger;
        /// <summary>
        /// Date when ledger is paid.
        /// </summary>
        public DateTime DatePaidLedger
        {
            get { return _datePaidLedger; }
            set { Set(() => DatePaidLedger, ref _datePaidLedger, value); }
        }

        private string _payrunNumber;
        /// <summary>
        /// Payrun Number
        /// </summary>
        public string PayrunNumber
        {
            get { return _payrunNumber; }
            set { Set(() => PayrunNumber, ref _payrunNumber, value); }
        }

        private string _invoiceText;
        /// <summary>
        /// Invoice Text
        /// </summary>
        public string InvoiceText
        {
            get { return _invoiceText; }
            set { Set(() => InvoiceText, ref _invoiceText, value); }
        }

        private int _supplierCreditDays;
        /// <summary>
        /// Supplier Credit Days
        /// </summary>
        public int SupplierCreditDays
        {
            get { return _supplierCreditDays; }
            set { Set(() => SupplierCreditDays, ref _supplierCreditDays, value); }
        }

        private DateTime _recordedDate;
        /// <summary>
        /// Recorded Date
        /// </summary>
        public DateTime RecordedDate
        {
            get { return _recordedDate; }
            set { Set(() => RecordedDate, ref _recordedDate, value); }
        }

        private string _statusCode;
        /// <summary>
        /// Status Code
        /// </summary>
        public string StatusCode
        {
            get { return _statusCode; }
            set { Set(() => StatusCode, ref _statusCode, value); }
        }

        /// <summary>
        /// Overdue Status
        /// </summary>
        public KPI OverDueStatus
        {
            get
            {
                // Taking .Date on both sides drops the time of day, so the difference counts whole
                // calendar days; a due time late today still gives 0.
                var dueDate = DateInvoiceDue.Date;
                // A negative difference means the due day is already past. For example, due
                // yesterday gives -1 and returns Ruby whatever the threshold is.
                if (dueDate.Subtract(DateTime.Now.Date).Days < 0)
                {
                    return KPI.Ruby;
                }

                dueDate = DateInvoiceDue.Date;
                // Due today or up to the threshold number of days ahead gives Amber. With a
                // threshold of 7, due in 0 to 7 days is Amber and due in 8 days falls through to
                // None. The setting is read through VMService on every evaluation, so a changed
                // threshold applies on the next read.
                if (dueDate.Subtract(DateTime.Now.Date).Days <= VMService.ModuleService.GlobalSettings.AccountPayableOverdueThreshold &&
                    dueDate.Subtract(DateTime.Now.Date).Days >= 0)
                {
                    return KPI.Amber;
                }

                // Reached only when the due day lies further ahead than the threshold.
                return KPI.None;
            }
        }

        /// <summary>
        /// Gets the Overdue Status Descripition
        /// </summary>
        public string OverDueStatusDescription
        {
            get
            {
                // Each comparison re-evaluates OverDueStatus against today's date. The day count
                // passed on is today minus the due date, the reverse of the status check. Due 5
                // days ago passes 5 to the Ruby message, and due in 3 days passes -3 to the Amber
                // message.
                if (OverDueStatus == KPI.Ruby)
                {
                    return string.Format(Messages.AlreadyOverDueMessage(DateTime.Now.Date.Subtract(DateInvoiceDue.Date).Days));
                }
                else if (OverDueStatus == KPI.Amber)
                {
                    return string.Format(Messages.InOverDueRangeMessage(DateTime.Now.Date.Subtract(DateInvoiceDue.Date).Days));
                }
                else
                {
                    // There is no text when the invoice is neither overdue nor inside the
                    // threshold window.
                    return null;
                }
            }
        }
        /// <summary>
        /// Aged Days Status
        /// </summary>
        public KPI AgedDaysStatus
        {
            get
            {
                // The bands are tested in order on whole-day integers, so there is no gap between
                // 60 and 61. For example, 29 is Green, 30 and 60 are Second, 61 and 90 are Amber,
                // and 91 upward is Ruby. Negative ages also land in Green.
                if (InvoiceAge < 30)
                {
                    return KPI.Green;
                }
                if (InvoiceAge >= 30 && InvoiceAge <= 60)
                {
                    return KPI.Second;
                }
                if (InvoiceAge >= 61 && InvoiceAge <= 90)
                {
                    return KPI.Amber;
                }
                return KPI.Ruby;
            }
        }

        /// <summary>
        /// Gets the Aged Days decsription
        /// </summary>
        public string AgedDaysDescription
        {
            get
            {
                // These fixed strings mirror the limits in AgedDaysStatus, so a band change there
                // needs the matching text changed here.
                if (AgedDaysStatus == KPI.Green)
                {
                    return "Aged days < 30 days.";
                }
                else if (AgedDaysStatus == KPI.Second)
                {
                    return "Aged days is in range 30 - 60 days.";
                }
                else if (AgedDaysStatus == KPI.Amber)
                {
                    return "Aged days is in range 61 - 90 days.";
                }
                else
                {
                    return "Aged days > 90 days.";
                }
            }
        }

        private string _voyageNumber;
        /// <summary>
        /// Voyage Number
        /// </summary>
        public string VoyageNumber
        {
            get { return _voyageNumber; }
            set { Set(() => VoyageNumber, ref _voyageNumber, value); }
        }

        private string _port;
        /// <summary>
        /// Port
        /// </summary>
        public string Port
        {
            get { return _port; }
            set { Set(() => Port, ref _port, value); }
        }

        /// <summary>
        /// Agent Ledger Dummy Response View Model
        /// </summary>
        /// <param name="context">Navigation Context</param>
        public AgentLedgerDummyResponseViewModel(INavigationContext context) : base(context) { }
    }
}
