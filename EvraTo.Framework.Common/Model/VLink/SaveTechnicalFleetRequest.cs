using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VLink
{
    [DataContract]
    public class SaveTechnicalFleetRequest
    {
        [DataMember]
        public string FleetDetail { get; set; }
        [DataMember]
        public List<string> VesselManagementIds { get; set; }
    }
}
