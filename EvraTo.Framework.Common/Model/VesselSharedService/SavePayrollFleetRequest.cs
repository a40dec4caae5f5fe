using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselSharedService
{
    [DataContract]
    public class SavePayrollFleetRequest
    {
        [DataMember]
        public string FleetDetail { get; set; }
        [DataMember]
        public List<string> VesselManagementIds { get; set; }
    }
}
