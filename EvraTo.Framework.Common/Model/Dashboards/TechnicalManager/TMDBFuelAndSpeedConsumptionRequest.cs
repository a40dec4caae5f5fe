/*
 * Requests fuel and speed consumption data for an office and user; the two flags are independent
 * bools, so both or neither may be set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.TechnicalManager
{
    [DataContract]
    public class TMDBFuelAndSpeedConsumptionRequest
    {
        [DataMember]
        public bool IsFuelConsumption { get; set; }
        [DataMember]
        public bool IsSpeedConsumption { get; set; }
        [DataMember]
        public string OfficeId { get; set; }
        [DataMember]
        public string UserId { get; set; }
    }
}
