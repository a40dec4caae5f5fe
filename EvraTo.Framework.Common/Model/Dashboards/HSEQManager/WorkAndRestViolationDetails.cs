/*
 * Describes one work and rest record for a crew member. It holds WrkId, CrwId, RankId and VesId as
 * string ids, the person's names, the vessel name, and nullable start, end and WKTDate dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class WorkAndRestViolationDetails
    {
        [DataMember]
        public string WrkId { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string RankId { get; set; }
        /// <summary>
        /// StartDate and EndDate are both nullable, so either may be null on its own.
        /// </summary>
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public DateTime? WKTDate { get; set; }
    }
}
