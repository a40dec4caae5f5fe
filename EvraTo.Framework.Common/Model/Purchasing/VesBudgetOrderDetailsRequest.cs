/*
 * Carries order-list filters, namely account, company and vessel ids, a date range and an
 * IsPurchaseOrder int, in addition to whatever BasePagedRequest supplies.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class VesBudgetOrderDetailsRequest : EvraTo.Framework.Common.Model.BaseContracts.BasePagedRequest
    {
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        /// <summary>
        /// IsPurchaseOrder is an int, not a bool, and defaults to 0 when unset.
        /// </summary>
        [DataMember]
        public int IsPurchaseOrder { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public int? TotalRecords { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
