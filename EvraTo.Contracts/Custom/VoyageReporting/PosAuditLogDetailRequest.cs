/*
 * Request contract naming a log table id, a record id and a vessel id, all strings that may be
 * null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class PosAuditLogDetailRequest
    {
        [DataMember]
        public string LogTableNameId { get; set; }
        [DataMember]
        public string RecordId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
