/*
 * Describes one linked e-permit, returned as a data contract. It carries ids, names, status
 * display values such as StatusColor, and a nullable permit date range.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselEPermit
{
    [DataContract]
    public class LinkedEPermitDetailResponse
    {
        [DataMember]
        public string FormName { get; set; }
        [DataMember]
        public string EpmId { get; set; }
        [DataMember]
        public string MlaIdStatus { get; set; }
        [DataMember]
        public string PermitNo { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string StatusName { get; set; }
        /// <summary>
        /// Version is a string, so comparisons are textual; for example, "10" sorts before "9".
        /// </summary>
        [DataMember]
        public string Version { get; set; }
        [DataMember]
        public string EphId { get; set; }
        [DataMember]
        public DateTime? PermitFromDate { get; set; }
        [DataMember]
        public DateTime? PermitToDate { get; set; }
        [DataMember]
        public DateTime? ReportDate { get; set; }
        [DataMember]
        public string ReportedBy { get; set; }
        [DataMember]
        public string StatusColor { get; set; }
        [DataMember]
        public string VlkIdAttribute { get; set; }
        [DataMember]
        public string WorkLocationName { get; set; }
        /// <summary>
        /// ParentEpmId holds a second permit id beside EpmId; nothing here checks it against EpmId.
        /// </summary>
        [DataMember]
        public string ParentEpmId { get; set; }
        [DataMember]
        public string VmaId { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string JjdId { get; set; }
        [DataMember]
        public string EpmName { get; set; }
        /// <summary>
        /// ExpiryDuration is text, not a TimeSpan or a number; nothing here computes it from
        /// PermitFromDate and PermitToDate.
        /// </summary>
        [DataMember]
        public string ExpiryDuration { get; set; }
    }
}
