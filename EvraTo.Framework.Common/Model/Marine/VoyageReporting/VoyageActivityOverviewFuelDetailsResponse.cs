/*
 * One fuel-type consumption line for an activity overview. consumptionValue is a plain float, so
 * an absent value reads as 0 rather than null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class VoyageActivityOverviewFuelDetailsResponse
    {
        [DataMember]
        public float consumptionValue { get; set; }
        [DataMember]
        public string fuelTypeName { get; set; }
        [DataMember]
        public string plkIdFuelType { get; set; }
    }
}
