/*
 * Lists one client with a vessel id, a fleet id and an IsSelected flag that is false unless set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CMPDashboard
{
    [DataContract]
    public class CMPClientDetail
    {
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string FleetId { get; set; }
        [DataMember]
        public bool IsSelected { get; set; }
    }
}
