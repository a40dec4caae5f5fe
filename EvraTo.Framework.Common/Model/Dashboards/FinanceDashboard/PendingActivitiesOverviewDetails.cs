/*
 * One company's pending activity row: three selection flags, three matching nullable counts, the
 * accounting company name and the last depreciation date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard
{
    [DataContract]
    public class PendingActivitiesOverviewDetails
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public bool PurchaseOrderSelected { get; set; }
        [DataMember]
        public bool UnrecordedAssetsInvoiceSelected { get; set; }
        [DataMember]
        public bool UnrecordedAssetsLedgerSelected { get; set; }
        /// <summary>
        /// The counts are nullable while the flags beside them are plain bool, so a row can be
        /// selected while its count is null.
        /// </summary>
        [DataMember]
        public int? PurchaseOrderCount { get; set; }
        [DataMember]
        public int? UnrecordedAssetsInvoiceCount { get; set; }
        [DataMember]
        public int? UnrecordedAssetsLedgerCount { get; set; }
        [DataMember]
        public string AccountingCompanyName { get; set; }
        [DataMember]
        public DateTime? LastDepreciationDate { get; set; }
    }
}
