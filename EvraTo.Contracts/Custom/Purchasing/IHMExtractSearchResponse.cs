/*
 * One vessel row of an IHM extract search: IMO, provider name and id, vessel id and vessel name,
 * all carried as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class IHMExtractSearchResponse
    {
        [DataMember]
        public string IMO { get; set; }
        [DataMember]
        public string Provider { get; set; }
        [DataMember]
        public string ProviderId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
