/*
 * Represents one voucher line with separate credit and debit accounts, a transaction date,
 * auxiliary codes, a currency, original and functional amounts, reference and text, plus a
 * StringBuilder that gathers error messages for the line.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class EntityVoucherDetailLine
    {
        [DataMember]
        public string CR_Account { get; set; }
        [DataMember]
        public string DR_Account { get; set; }
        [DataMember]
        public DateTime? Trans_Date { get; set; }
        [DataMember]
        public string Aux7 { get; set; }
        [DataMember]
        public string Aux8 { get; set; }
        [DataMember]
        public string Aux9 { get; set; }
        [DataMember]
        public string Department { get; set; }
        [DataMember]
        public string Employee { get; set; }
        [DataMember]
        public string Expense { get; set; }
        [DataMember]
        public string Group { get; set; }
        [DataMember]
        public string Hfmc1 { get; set; }
        [DataMember]
        public string Hfmc3 { get; set; }
        [DataMember]
        public int LineNumber { get; set; }
        [DataMember]
        public string Project { get; set; }
        [DataMember]
        public string Vessel { get; set; }
        [DataMember]
        public string Curr { get; set; }
        /// <summary>
        /// Nullable, as is Func_Amount, so null means the amount was not given.
        /// </summary>
        [DataMember]
        public decimal? Orig_Amount { get; set; }
        [DataMember]
        public string Ref { get; set; }
        [DataMember]
        public string Text { get; set; }
        /// <summary>
        /// A mutable StringBuilder rather than a string, so messages can be appended one after
        /// another. It is null until a caller assigns one, and appending before that throws a
        /// NullReferenceException.
        /// </summary>
        [DataMember]
        public System.Text.StringBuilder Errors { get; set; }
        [DataMember]
        public decimal? Func_Amount { get; set; }
    }
}
