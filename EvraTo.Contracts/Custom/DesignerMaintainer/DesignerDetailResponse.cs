/*
 * Data contract for one designer record: identifier, name, active state, who last updated it and
 * when, and a usage count.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DesignerMaintainer
{
    [DataContract]
    public class DesignerDetailResponse
    {
        [DataMember]
        public string EdtId { get; set; }
        [DataMember]
        public string DesignerName { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        /// <summary>
        /// Nullable, so a record with no update time carries null rather than DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public int UsageCount { get; set; }
    }
}
