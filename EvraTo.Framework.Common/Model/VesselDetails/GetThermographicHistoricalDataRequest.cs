/*
 * Carries the PwhId and PwoId strings in one serializable request, with no validation of its own.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class GetThermographicHistoricalDataRequest
    {
        [DataMember]
        public string PwhId { get; set; }
        [DataMember]
        public string PwoId { get; set; }
    }
}
