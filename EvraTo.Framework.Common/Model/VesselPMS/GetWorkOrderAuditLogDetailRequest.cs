/*
 * Serializable request naming the work order whose audit log detail is wanted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselPMS
{
    [DataContract]
    public class GetWorkOrderAuditLogDetailRequest
    {
        [DataMember]
        public string WorkOrderId { get; set; }
    }
}
