/*
 * Serializable request naming the VesselInventoryId whose spare audit log is wanted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselPMS
{
    [DataContract]
    public class GetSpareAuditLogDetailRequest
    {
        [DataMember]
        public string VesselInventoryId { get; set; }
    }
}
