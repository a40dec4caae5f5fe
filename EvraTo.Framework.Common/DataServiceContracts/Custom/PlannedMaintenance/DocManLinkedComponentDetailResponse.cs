/*
 * Response row for a DocMan-linked component: its code, name, type, maker, serial number and
 * vessel. Every property is a [DataMember] string, so any one missing from the payload
 * deserializes as null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class DocManLinkedComponentDetailResponse
    {
        [DataMember]
        public string ComponentCode { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string ComponentType { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string MakerId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesName { get; set; }
    }
}
