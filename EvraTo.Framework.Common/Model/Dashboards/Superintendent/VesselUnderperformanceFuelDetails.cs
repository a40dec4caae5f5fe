/*
 * Names one vessel, by id and name, in the fuel underperformance list, as a data contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.Superintendent
{
    [DataContract]
    public class VesselUnderperformanceFuelDetails
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
