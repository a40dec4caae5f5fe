/*
 * Asks for the e-permit hierarchy of a vessel; FetchPermitAuthority reads false when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselEPermit
{
    [DataContract]
    public class VesselEPermitHierarchyRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool FetchPermitAuthority { get; set; }
    }
}
