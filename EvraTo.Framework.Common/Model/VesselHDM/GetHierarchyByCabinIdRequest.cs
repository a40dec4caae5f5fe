/*
 * Pairs a VesselId with a CabinId, both strings, in one serializable request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselHDM
{
    [DataContract]
    public class GetHierarchyByCabinIdRequest
    {
        [DataMember]
        public string VesselId { get; set; }

        [DataMember]
        public string CabinId { get; set; }
    }
}
