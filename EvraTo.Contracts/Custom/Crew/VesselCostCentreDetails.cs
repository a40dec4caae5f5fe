/*
 * Gives a vessel's cost centre id and description together with a CcvId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class VesselCostCentreDetails
    {
        [DataMember]
        public string CostCentreId { get; set; }
        [DataMember]
        public string CostCentreDescription { get; set; }
        [DataMember]
        public string CcvId { get; set; }
    }
}
