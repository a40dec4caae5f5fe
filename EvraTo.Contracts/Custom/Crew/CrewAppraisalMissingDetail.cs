/*
 * Serializable row for one crew appraisal, with its ids, vessel, crew name parts, rank, PCN,
 * sign-on and sign-off dates, statuses and a lock flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewAppraisalMissingDetail
    {
        [DataMember]
        public string AppraisalId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string PCN { get; set; }
        /// <summary>
        /// Nullable dates, null when none is given. Nothing checks SignOffDate against SignOnDate.
        /// </summary>
        [DataMember]
        public DateTime? SignOnDate { get; set; }
        [DataMember]
        public DateTime? SignOffDate { get; set; }
        [DataMember]
        public string AppraisalStatus { get; set; }
        [DataMember]
        public string CurrentStatus { get; set; }
        /// <summary>
        /// A plain bool here, while AppraisalDueOverDueDetails sends IsCrewLock as bool?. This one
        /// cannot express an unknown value and sends false when unset.
        /// </summary>
        [DataMember]
        public bool IsCrewLock { get; set; }
    }
}
