/*
 * Serializable record for one task action: string identifiers, a description, an optional action
 * date, the reporting user and four independent boolean flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ManagementOfChange
{
    [DataContract]
    public class MocTaskAction
    {
        [DataMember]
        public string MtaId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string MtdId { get; set; }
        [DataMember]
        public string ActionDescription { get; set; }
        [DataMember]
        public DateTime? ActionDate { get; set; }
        [DataMember]
        public string ReportedByUserId { get; set; }
        [DataMember]
        public string ReportedBy { get; set; }
        /// <summary>
        /// IsCleared and ClearTask are separate members, and nothing here ties them together. Both
        /// default to false.
        /// </summary>
        [DataMember]
        public bool IsCleared { get; set; }
        [DataMember]
        public bool ClearTask { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool CompleteTask { get; set; }
    }
}
