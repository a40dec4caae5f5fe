/*
 * Describes one defect work order row linked from a document, carrying defect identity, status,
 * priority and vessel fields as plain strings. Status, StatusDescription and StatusId are separate
 * members, so the display text and the id travel independently. ReportedDate is the only date and
 * is nullable.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.DefectManager
{
    [DataContract]
    public class DocManLinkedDefectWODetailResponse
    {
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public string DefectName { get; set; }
        [DataMember]
        public string DefectNumber { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string Priority { get; set; }
        [DataMember]
        public DateTime? ReportedDate { get; set; }
        [DataMember]
        public string SiteTypeDescription { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string SystemArea { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesName { get; set; }
    }
}
