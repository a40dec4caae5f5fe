/*
 * Describes one crew assignment on a work order: crew and department names, the responsible rank,
 * estimated man-hours and a deletion flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HotelDefectWorkOrderCrewList
    {
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public string ResponsibleRank { get; set; }
        [DataMember]
        public string ResponsibleRankId { get; set; }
        [DataMember]
        public string HdwId { get; set; }
        [DataMember]
        public string ResponsibleRankShortCode { get; set; }
        /// <summary>
        /// ManHours is decimal?, so null (not given) and 0 are distinct.
        /// </summary>
        [DataMember]
        public decimal? ManHours { get; set; }
        [DataMember]
        public string HdcId { get; set; }
        /// <summary>
        /// Items flagged IsDeleted still travel in the list; nothing in this type removes them, so
        /// readers must filter on the flag.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
