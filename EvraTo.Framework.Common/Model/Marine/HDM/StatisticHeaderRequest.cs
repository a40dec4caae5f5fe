/*
 * Serializable request scoping header statistics by crew id and its CrewIdTp companion, vessel and
 * user; all four are strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.HDM
{
    [DataContract]
    public class StatisticHeaderRequest
    {
        [DataMember]
        public string CrewId { get; set; }

        [DataMember]
        public string CrewIdTp { get; set; }

        [DataMember]
        public string VesselId { get; set; }

        [DataMember]
        public string UserId { get; set; }
    }
}
