/*
 * Lists the vessel ids whose client owners are wanted. The serialized name keeps the lower-case
 * vesselIds.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel.Marine.PMS
{
    [DataContract]
    public class VesselClientOwnerRequest
    {
        [DataMember]
        public List<string> vesselIds { get; set; }
    }
}
