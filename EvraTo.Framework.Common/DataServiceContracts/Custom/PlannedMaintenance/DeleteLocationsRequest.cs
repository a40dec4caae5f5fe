/*
 * Request pairing one VesselId with a list of LocationIds; the list may hold duplicates and is
 * null unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class DeleteLocationsRequest
    {
        [DataMember]
        public List<string> LocationIds { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
