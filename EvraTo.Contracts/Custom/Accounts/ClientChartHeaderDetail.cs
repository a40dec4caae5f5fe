/*
 * Serializable data contract for a chart header, with its description, renumber value, deleted and
 * rebuild-required flags, and last-update audit fields.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ClientChartHeaderDetail
    {
        [DataMember]
        public string ClhId { get; set; }
        [DataMember]
        public string ClhUpdatedBy { get; set; }
        [DataMember]
        public string ClhDesc { get; set; }
        [DataMember]
        public int ClhRenumber { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value is DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime ClhUpdatedOn { get; set; }
        [DataMember]
        public bool ClhDeleted { get; set; }
        [DataMember]
        public bool ClhRebuildRequired { get; set; }
    }
}
