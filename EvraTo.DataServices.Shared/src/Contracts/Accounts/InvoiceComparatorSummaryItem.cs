/*
 * Summarises invoices for one entry, named by identifier and description. It holds total, aged and
 * disputed counts, the vessel id and its next position, and invoice counts per approval role from
 * buyer up to CEO.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Vessel;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class InvoiceComparatorSummaryItem
    {
        [DataMember]
        public int InvoiceCount { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public int AgedInvoiceCount { get; set; }
        [DataMember]
        public int DisputedInvoiceCount { get; set; }
        /// <summary>
        /// IsNextPositionAvailable travels beside VesselNextPosition, so a consumer can tell
        /// whether the position holds data. The position object itself may be null.
        /// </summary>
        [DataMember]
        public bool IsNextPositionAvailable { get; set; }
        [DataMember]
        public VesselPosition VesselNextPosition { get; set; }
        [DataMember]
        public string VesId { get; set; }
        /// <summary>
        /// The role counts are plain ints and are zero when absent.
        /// </summary>
        [DataMember]
        public int BuyerCount { get; set; }
        [DataMember]
        public int SuperintendentCount { get; set; }
        [DataMember]
        public int VarianceApproverCount { get; set; }
        [DataMember]
        public int FleetManagerCount { get; set; }
        [DataMember]
        public int TechnicalDirectorCount { get; set; }
        [DataMember]
        public int ManagingDirectorCount { get; set; }
        [DataMember]
        public int CEOCount { get; set; }
    }
}
