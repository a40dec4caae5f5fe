/*
 * Serializable request carrying an OfficeId and a UserId, both strings that stay null if unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.HazOcc
{
    [DataContract]
    public class GetTMDBLTIFigureRequest
    {
        [DataMember]
        public string OfficeId { get; set; }
        [DataMember]
        public string UserId { get; set; }
    }
}
