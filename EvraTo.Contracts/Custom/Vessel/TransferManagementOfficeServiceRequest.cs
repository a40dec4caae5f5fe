/*
 * Sends a vessel id and a management id with three lists: responsibility services, mapped fleets
 * and office services. Each list may be null, empty or filled.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class TransferManagementOfficeServiceRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselManagementId { get; set; }
        [DataMember]
        public List<VesselManagementResponsibilityService> ResponsibilityServices { get; set; }
        [DataMember]
        public List<VesselManageFleetDetail> MappedFleets { get; set; }
        [DataMember]
        public List<VesselManagementOfficeService> OfficeServices { get; set; }
    }
}
