/*
 * Holds one training matrix template with its name, flags, an optional end date and remarks as a
 * data contract.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewTrainingMatrixTemplate
    {
        [DataMember]
        public string TemplateId { get; set; }
        [DataMember]
        public string TemplateName { get; set; }
        [DataMember]
        public bool IsCore { get; set; }
        [DataMember]
        public bool IsAutoAssigned { get; set; }
        [DataMember]
        public bool IsPermanentExclude { get; set; }
        /// <summary>
        /// The only nullable member; null means no date was supplied, while the four bool flags
        /// default to false.
        /// </summary>
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public bool IsTemplateActive { get; set; }
    }
}
