/*
 * A request carrying an accounting company id, voucher identifiers, a list of
 * GeneralLedgerVoucherDetail items, several string ids and start, end and posted dates.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class ConsolidatedPrepaymentVoucherDetailReq
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string AstId { get; set; }
        [DataMember]
        public List<GeneralLedgerVoucherDetail> GeneratedVouchers { get; set; }
        [DataMember]
        public string LineCoyId { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        /// <summary>
        /// EndDate, PostedDate and StartDate are non-nullable, so an unset date arrives as
        /// DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public string FipId { get; set; }
        [DataMember]
        public string IndId { get; set; }
        [DataMember]
        public string InhIndid { get; set; }
        [DataMember]
        public DateTime PostedDate { get; set; }
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public List<string> VoucherNumList { get; set; }
        /// <summary>
        /// The lowercase name is also the wire name, and the flag defaults to false when absent.
        /// </summary>
        [DataMember]
        public bool refetchAfterSave { get; set; }
    }
}
