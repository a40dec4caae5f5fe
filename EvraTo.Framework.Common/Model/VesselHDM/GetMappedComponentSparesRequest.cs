/*
 * Pairs a VesselId with a ComponentId as strings for a mapped spares lookup.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselHDM
{
    [DataContract]
    public class GetMappedComponentSparesRequest
    {
        [DataMember]
        public string VesselId { get; set; }

        [DataMember]
        public string ComponentId { get; set; }
    }
}
