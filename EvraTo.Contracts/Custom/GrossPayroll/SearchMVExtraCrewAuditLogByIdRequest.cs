/*
 * Looks up extra crew audit log entries by a PecId and a PphId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class SearchMVExtraCrewAuditLogByIdRequest
    {
        [DataMember]
        public string PecId { get; set; }
        [DataMember]
        public string PphId { get; set; }
    }
}
