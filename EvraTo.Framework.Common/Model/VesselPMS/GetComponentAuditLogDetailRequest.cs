/*
 * Serializable request naming one component whose audit log detail is wanted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselPMS
{
    [DataContract]
    public class GetComponentAuditLogDetailRequest
    {
        [DataMember]
        public string ComponentId { get; set; }
    }
}
