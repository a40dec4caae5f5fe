/*
 * Plain data-holder rows for the ledger screens: extra account columns on the partial
 * LedgerAccount, voucher notes, transaction lines, audit log entries and note types. Each property
 * reads and writes its backing field directly, with no validation, conversion or change
 * notification, so a bound view will not refresh on its own when a value is set in code.
 * LedgerNotes mixes a per-instance note with a static one. LedgerTransaction keeps every amount as
 * text, so parsing and formatting happen wherever these rows are filled or read.
 */
using System;
using System.ComponentModel;

namespace EvraTo.Framework.Ledger.Model
{
    public partial class LedgerAccount
    {
        #region Properties
        int _no;
        string _section;
        string _type;
        string _verify;

        public int No
        {
            get { return _no; }
            set { _no = value; }
        }

        public string Section
        {
            get { return _section; }
            set { _section = value; }
        }

        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public string Verify
        {
            get { return _verify; }
            set { _verify = value; }
        }
        #endregion
    }
    public class LedgerNotes
    {
        #region Properties
        string _voucherNotes;

        public string VoucherNotes
        {
            get { return _voucherNotes; }
            set { _voucherNotes = value; }
        }
        /// <summary>
        /// Static, so one value is shared by every LedgerNotes instance in the process; setting it
        /// anywhere replaces what all other instances see, unlike the per-instance VoucherNotes
        /// above.
        /// </summary>
        private static String _notes;

        public static string Notes
        {
            get { return LedgerNotes._notes;}
            set { LedgerNotes._notes = value;}
        }
        #endregion
    }
    public class LedgerTransaction
    {
        #region Properties
        string _voucherNumber;
        string _accountNumber;
        /// <summary>
        /// A non-nullable DateTime, so a row that is never given a date reports DateTime.MinValue
        /// rather than null.
        /// </summary>
        DateTime _transactionDate;
        string _coyID;
        string _reference;
        string _description;
        string _aux;
        /// <summary>
        /// The original, base and USD amounts are held as strings, not numbers; nothing here checks
        /// that they parse, so a blank or malformed value only shows up where the text is
        /// converted.
        /// </summary>
        string _originalAmount;
        string _curr;
        string _baseAmount;
        string _baseAmountUSD;
        public string VoucherNumber
        {
            get { return _voucherNumber; }
            set { _voucherNumber = value; }
        }
        public string AccountNumber
        {
            get { return _accountNumber; }
            set { _accountNumber = value; }
        }
        public DateTime TransactionDate
        {
            get { return _transactionDate; }
            set { _transactionDate = value; }
        }
        public string CoyID
        {
            get { return _coyID; }
            set { _coyID = value; }
        }
        public string Reference
        {
            get { return _reference; }
            set { _reference = value; }
        }
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        public string Aux
        {
            get { return _aux; }
            set { _aux = value; }
        }
        public string OriginalAmount
        {
            get { return _originalAmount; }
            set { _originalAmount = value; }
        }
        public string Curr
        {
            get { return _curr; }
            set { _curr = value; }
        }
        public string BaseAmount
        {
            get { return _baseAmount; }
            set { _baseAmount = value; }
        }
        public string BaseAmountUSD
        {
            get { return _baseAmountUSD; }
            set { _baseAmountUSD = value; }
        }
        #endregion
    }
    public class LedgerLog
    {
        #region Properties
        /// <summary>
        /// UtcTime and LocalTime are set independently; nothing in this class derives one from the
        /// other or keeps them in step.
        /// </summary>
        DateTime _utcTime;
        DateTime _localTime;
        string _action;
        string _eventList;
        string _userName;
        string _userRole;

        public DateTime UtcTime
        {
            get { return _utcTime; }
            set { _utcTime = value; }
        }

        public DateTime LocalTime
        {
            get { return _localTime; }
            set { _localTime = value; }
        }

        public string Action
        {
            get { return _action; }
            set { _action = value; }
        }

        public string EventList
        {
            get { return _eventList; }
            set { _eventList = value; }
        }

        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        public string UserRole
        {
            get { return _userRole; }
            set { _userRole = value; }
        }
        #endregion
    }
    public class LedgerNoteType
    {
        #region Properties
        string _id;
        string _type;
        /// <summary>
        /// Non-nullable, so an unset note type reports DateTime.MinValue.
        /// </summary>
        DateTime _date;

        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }
        #endregion
    }
}
