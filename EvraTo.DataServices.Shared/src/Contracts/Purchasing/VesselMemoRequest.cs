/*
 * Identifies a vessel within an accounting company by two string ids.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class VesselMemoRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
    }
}
