/*
 * Summarizes one crew objective for a preview as a data contract, with its status sent both as an
 * id and as that id's description.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewObjectivesPreview
    {
        [DataMember]
        public string CojId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusDesc { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public DateTime? NextReviewDate { get; set; }
        [DataMember]
        public DateTime? CreatedDate { get; set; }
        [DataMember]
        public int? SourceTypeId { get; set; }
        /// <summary>
        /// Plain bool, so it reads false when absent from the message, while the dates and
        /// SourceTypeId above are nullable and read null instead.
        /// </summary>
        [DataMember]
        public bool HasHistory { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
    }
}
