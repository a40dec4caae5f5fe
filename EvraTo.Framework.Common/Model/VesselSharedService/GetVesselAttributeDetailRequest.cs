/*
 * Serializable request listing the VesselAttributeLookup codes whose attribute details should be
 * returned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Model.VesselSharedService
{
    [DataContract]
    public class GetVesselAttributeDetailRequest
    {
        [DataMember]
        public List<VesselAttributeLookup> LookupCodes { get; set; }
    }
}
