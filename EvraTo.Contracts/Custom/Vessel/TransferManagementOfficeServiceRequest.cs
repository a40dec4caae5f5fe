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
    }
}
