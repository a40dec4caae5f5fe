/*
 * Carries the fields sent to approve a cash account header: its OahId, the vessel id and name, the
 * period and currency as strings, and approval comments.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Login
{
    [DataContract]
    public class ApproveCashAccountHeaderRequest
    {
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string OahId { get; set; }
        [DataMember]
        public string Period { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
