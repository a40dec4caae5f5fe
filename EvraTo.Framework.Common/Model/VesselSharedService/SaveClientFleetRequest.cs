using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselSharedService
{
    [DataContract]
    public class SaveClientFleetRequest
    {
        [DataMember]
        public string FleetRequest { get; set; }
        [DataMember]
        public List<string> VesselManagementIds { get; set; }
    }
}
