/*
 * Data contract carrying the vessel ID strings for an overdue findings lookup; an omitted list
 * deserializes as null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class GetOverdueFindingsByVesselIdsRequest
    {
        [DataMember]
        public List<string> VesselIds { get; set; }
    }
}
