/*
 * Serializable request carrying an office id, a user id and a numeric Type, which is 0 when left
 * unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselPMS
{
    [DataContract]
    public class GetTMDBPmsTechnicalRequest
    {
        [DataMember]
        public string OfficeId { get; set; }
        [DataMember]
        public int Type { get; set; }
        [DataMember]
        public string UserId { get; set; }
    }
}
