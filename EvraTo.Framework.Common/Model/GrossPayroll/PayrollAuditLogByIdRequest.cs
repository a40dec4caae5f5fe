using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.GrossPayroll
{
    [DataContract]
    public class PayrollAuditLogByIdRequest
    {
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string TableName { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus? Status { get; set; }
        [DataMember]
        public EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PRLAuditEventType? EventType { get; set; }
    }
}
