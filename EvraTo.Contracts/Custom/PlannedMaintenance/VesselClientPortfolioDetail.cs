/*
 * Carries only a spare part type string for a vessel client portfolio.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class VesselClientPortfolioDetail
    {
        [DataMember]
        public string SparePartType { get; set; }
    }
}
