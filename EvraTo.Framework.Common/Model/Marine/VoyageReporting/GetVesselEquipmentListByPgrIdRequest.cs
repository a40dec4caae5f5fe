/*
 * Request data with a vessel id and a list of component id strings; the list may be null, empty or
 * contain duplicates.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class GetVesselEquipmentListByPgrIdRequest
    {
        [DataMember]
        public List<string> ComponentIds { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
