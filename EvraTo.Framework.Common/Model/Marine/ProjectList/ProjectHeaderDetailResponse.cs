/*
 * Holds a project's header: its identifiers, name, code, status, category, creator, active flag
 * and date range.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.ProjectList
{
    [DataContract]
    public class ProjectHeaderDetailResponse
    {
        /// <summary>
        /// fromDate and toDate are non-nullable DateTime, so an absent value deserializes as
        /// DateTime.MinValue rather than null. Members keep their camelCase names on the wire.
        /// </summary>
        [DataMember]
        public DateTime fromDate { get; set; }
        [DataMember]
        public DateTime toDate { get; set; }
        [DataMember]
        public string projectId { get; set; }
        [DataMember]
        public string projectName { get; set; }
        [DataMember]
        public string projectCode { get; set; }
        [DataMember]
        public string projectStatusId { get; set; }
        [DataMember]
        public string categoryId { get; set; }
        [DataMember]
        public bool? isActive { get; set; }
        [DataMember]
        public string createdByUserId { get; set; }
    }
}
