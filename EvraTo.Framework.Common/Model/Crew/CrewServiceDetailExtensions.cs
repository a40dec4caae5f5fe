/*
 * Describes one extension on a crew service record: the reason code, who extended it and when, its
 * validity and approval, cancellation, and job and rank-duty codes.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewServiceDetailExtensions
    {
        [DataMember]
        public long? ExtExtensionReason { get; set; }
        /// <summary>
        /// The agreement and approval flags are bool?, so they stay null when unset, while
        /// ExtCancelled defaults to false.
        /// </summary>
        [DataMember]
        public bool? ExtAgreedBySeafarer { get; set; }
        [DataMember]
        public string ExtExtendedBy { get; set; }
        [DataMember]
        public DateTime? ExtExtendedOn { get; set; }
        [DataMember]
        public DateTime? SetExtensionValidUntil { get; set; }
        [DataMember]
        public bool? SetIsExtensionApproved { get; set; }
        [DataMember]
        public bool ExtCancelled { get; set; }
        [DataMember]
        public string SetJobCode { get; set; }
        [DataMember]
        public string SgtIdSignOn { get; set; }
        [DataMember]
        public string ExtRankDuty { get; set; }
    }
}
