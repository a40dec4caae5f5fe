/*
 * Data contract for one linked e-form entry: history, key and template ids, name, JSON data text,
 * report and next due dates, who updated it and when, its VmaId, and a deleted flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Eforms
{
    [DataContract]
    public class LinkedEFormDetail
    {
        [DataMember]
        public string EformHistoryId { get; set; }
        [DataMember]
        public string EformKeyName { get; set; }
        [DataMember]
        public string EformName { get; set; }
        [DataMember]
        public string EformTemplateId { get; set; }
        /// <summary>
        /// Jsondata is carried as an opaque string; nothing here parses or checks it.
        /// </summary>
        [DataMember]
        public string Jsondata { get; set; }
        [DataMember]
        public DateTime? NextDueDate { get; set; }
        [DataMember]
        public DateTime? ReportDate { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string VmaId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
