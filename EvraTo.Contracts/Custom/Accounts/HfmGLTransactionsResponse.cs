/*
 * Serializable general ledger transaction row: company, account and its description, transaction
 * date, voucher, type and text, two amounts with one currency code, and a set of department,
 * project, auxiliary and Hfm codes.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class HfmGLTransactionsResponse
    {
        [DataMember]
        public string Company { get; set; }
        [DataMember]
        public string Account { get; set; }
        [DataMember]
        public string AccountDesc { get; set; }
        [DataMember]
        public DateTime? TransDate { get; set; }
        [DataMember]
        public string Voucher { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string Text { get; set; }
        /// <summary>
        /// CurrAmount and BaseAmount are both nullable decimals, and only CurrAmount sits beside a
        /// currency field, Curr, so nothing here names a currency for BaseAmount.
        /// </summary>
        [DataMember]
        public decimal? CurrAmount { get; set; }
        [DataMember]
        public string Curr { get; set; }
        [DataMember]
        public decimal? BaseAmount { get; set; }
        [DataMember]
        public string Dept { get; set; }
        [DataMember]
        public string Employee { get; set; }
        [DataMember]
        public string Project { get; set; }
        [DataMember]
        public string GroupAux { get; set; }
        [DataMember]
        public string Expense { get; set; }
        /// <summary>
        /// Aux7 to Aux9, HfmC1, HfmC3 and VesselAux are plain strings whose content this contract
        /// does not constrain.
        /// </summary>
        [DataMember]
        public string Aux7 { get; set; }
        [DataMember]
        public string Aux8 { get; set; }
        [DataMember]
        public string Aux9 { get; set; }
        [DataMember]
        public string HfmC1 { get; set; }
        [DataMember]
        public string HfmC3 { get; set; }
        [DataMember]
        public string VesselAux { get; set; }
    }
}
