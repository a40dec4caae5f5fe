/*
 * Pairs a vessel and an accounting company with a memo count; the count arrives as 0 when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class VesselMemoSummary
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public int MemosCount { get; set; }
    }
}
