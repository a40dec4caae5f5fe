/*
 * Holds one voucher detail line: debit and credit accounts, a transaction date, claim and general
 * fields, currency, nationality, rank, seasonal and vessel values, an amount, text, a line number,
 * a reference, and an Errors builder.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class VesselVoucherDetailLine
    {
        /// <summary>
        /// Errors is an auto-property with no initializer, so it is null until assigned, and
        /// calling Append on it before a StringBuilder is set throws NullReferenceException.
        /// </summary>
        [DataMember]
        public System.Text.StringBuilder Errors { get; set; }
        [DataMember]
        public string DR_Account { get; set; }
        [DataMember]
        public string CR_Account { get; set; }
        [DataMember]
        public DateTime? Trans_Date { get; set; }
        [DataMember]
        public string Claims { get; set; }
        [DataMember]
        public string Curr { get; set; }
        [DataMember]
        public string General1 { get; set; }
        [DataMember]
        public string General3 { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string Seasonal { get; set; }
        [DataMember]
        public string Vessel { get; set; }
        /// <summary>
        /// Orig_Amount is decimal?, so a line can lack an amount; Trans_Date is likewise nullable.
        /// </summary>
        [DataMember]
        public decimal? Orig_Amount { get; set; }
        [DataMember]
        public string Text { get; set; }
        /// <summary>
        /// LineNumber is a plain int and reads as 0 when not supplied.
        /// </summary>
        [DataMember]
        public int LineNumber { get; set; }
        [DataMember]
        public string Ref { get; set; }
    }
}
