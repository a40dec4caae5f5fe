/*
 * Data contract pairing a crew identifier with a nullable int company number.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewDetailResponse
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public int? PersonalCompanyNumber { get; set; }
    }
}
