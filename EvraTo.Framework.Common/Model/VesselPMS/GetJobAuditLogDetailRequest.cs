/*
 * Serializable request naming the job whose audit log detail is wanted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselPMS
{
    [DataContract]
    public class GetJobAuditLogDetailRequest
    {
        [DataMember]
        public string JobId { get; set; }
    }
}
