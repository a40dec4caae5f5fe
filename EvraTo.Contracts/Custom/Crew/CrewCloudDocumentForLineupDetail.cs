/*
 * Data contract for one document record tied to a crew member, set and lineup. It carries ids,
 * notes, subtype and Ett descriptions, and three SF timestamps.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewCloudDocumentForLineupDetail
    {
        [DataMember]
        public string AtdId { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string LineupId { get; set; }
        [DataMember]
        public string SubTypeId { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string SubTypeDesc { get; set; }
        [DataMember]
        public string EttDesc { get; set; }
        /// <summary>
        /// DownloadBySF, LastDownloadBySF and ReadBySF are all nullable, so null marks an event
        /// with no recorded time; the class imposes no order among them.
        /// </summary>
        [DataMember]
        public DateTime? DownloadBySF { get; set; }
        [DataMember]
        public DateTime? LastDownloadBySF { get; set; }
        [DataMember]
        public DateTime? ReadBySF { get; set; }
    }
}
