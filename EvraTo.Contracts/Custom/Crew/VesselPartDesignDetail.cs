/*
 * Pairs a vessel part design type id with its description.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class VesselPartDesignDetail
    {
        [DataMember]
        public string VesselPartDesignTypeId { get; set; }
        [DataMember]
        public string VesselPartDesignTypeDescription { get; set; }
    }
}
