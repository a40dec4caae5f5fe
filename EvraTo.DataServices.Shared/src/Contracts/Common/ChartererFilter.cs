/*
 * Carries three string criteria for filtering charterers: name, reference and vessel id, each null
 * until set.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class ChartererFilter
    {
        [DataMember]
        public string ChartererName { get; set; }

        [DataMember]
        public string ChartererRef { get; set; }

        [DataMember]
        public string VesselId { get; set; }
    }
}
