/*
 * Lists EphIds to delete; the list is null when not supplied.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselEPermit
{
    [DataContract]
    public class DeleteVesselEPermitRequest
    {
        [DataMember]
        public List<string> EphIds { get; set; }
    }
}
