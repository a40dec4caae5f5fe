/*
 * A serializable data contract for one transaction voucher line: accounts, dimensions, amount and
 * date. RecoveryList nests the EntityRecoveryDetailLineRequest items that belong to the line. Both
 * types share Errors, CoyId, RecNo, TempVoucherNo and LineNumber.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts
{
    [DataContract]
    public class EntityTransactionVoucherDetailLineRequest
    {
        /// <summary>
        /// This starts null and must be created before anything is appended to it.
        /// </summary>
        [DataMember]
        public StringBuilder Errors { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public int? RecNo { get; set; }
        [DataMember]
        public string RechargeCompanyId { get; set; }
        [DataMember]
        public string RechargeType { get; set; }
        [DataMember]
        public string TempVoucherNo { get; set; }
        [DataMember]
        public string Curr { get; set; }
        [DataMember]
        public string Aux7 { get; set; }
        [DataMember]
        public string Aux8 { get; set; }
        [DataMember]
        public string Aux9 { get; set; }
        [DataMember]
        public string CRAccount { get; set; }
        [DataMember]
        public string DRAccount { get; set; }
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
        /// <summary>
        /// This is nullable, so an absent amount is sent as nil rather than 0.
        /// </summary>
        [DataMember]
        public decimal? OrigAmount { get; set; }
        [DataMember]
        public string Project { get; set; }
        [DataMember]
        public string Ref { get; set; }
        [DataMember]
        public string Text { get; set; }
        /// <summary>
        /// This is nullable, so a line can be sent without a transaction date.
        /// </summary>
        [DataMember]
        public DateTime? TransDate { get; set; }
        [DataMember]
        public string Vessel { get; set; }
        /// <summary>
        /// This is a non-nullable int, so an unset line number is sent as 0.
        /// </summary>
        [DataMember]
        public int LineNumber { get; set; }
        /// <summary>
        /// This starts null, and a line without recoveries may arrive with it null or empty, so
        /// readers should handle both.
        /// </summary>
        [DataMember]
        public List<EntityRecoveryDetailLineRequest> RecoveryList { get; set; }
    }
}
