/*
 * Serializable summary for one competence group, with pending, total, disapproved, not-attempted
 * and outdated counts, a decimal coverage figure, and replication and update times.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewCMSSummaryDetails
    {
        [DataMember]
        public string CrewPCN { get; set; }
        [DataMember]
        public string StatusRootGroupID { get; set; }
        [DataMember]
        public bool IsNextRank { get; set; }
        [DataMember]
        public string CompetenceGroupName { get; set; }
        [DataMember]
        public int Pending { get; set; }
        [DataMember]
        public int Total { get; set; }
        /// <summary>
        /// Sent as given. The contract does not compute it from the counts.
        /// </summary>
        [DataMember]
        public decimal Coverage { get; set; }
        [DataMember]
        public int Disapproved { get; set; }
        [DataMember]
        public int NotAttempted { get; set; }
        [DataMember]
        public int OutDated { get; set; }
        /// <summary>
        /// Both times are non-nullable, so unset values serialize as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime LastReplicatedOn { get; set; }
        [DataMember]
        public DateTime LastUpdatedOn { get; set; }
    }
}
