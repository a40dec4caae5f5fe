/*
 * Response data contract carrying a status short code and its identifier.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewMovementTypesResponse
    {
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string StsId { get; set; }
    }
}
