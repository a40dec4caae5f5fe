/*
 * Serializable voyage activity row with charter, vessel, voyage and from-port details, alert and
 * agent flags, and a priority id. Its members match those of PortCallPendingAlertDetail apart from
 * casing and that class's extra IsAcknowledged and Priority.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Enumerations
{
    [DataContract]
    public class VoyActivityDetailsResponse
    {
        [DataMember]
        public string PriorityId { get; set; }
        /// <summary>
        /// Member names are camel-cased except PriorityId, and DataContractSerializer uses them
        /// verbatim, so renaming a property changes its serialized name and breaks callers that
        /// expect the old one.
        /// </summary>
        [DataMember]
        public string activityName { get; set; }
        [DataMember]
        public string activityStatusName { get; set; }
        [DataMember]
        public string charterNo { get; set; }
        [DataMember]
        public string chtId { get; set; }
        [DataMember]
        public string externalSourceName { get; set; }
        /// <summary>
        /// fromDate is nullable, so a missing date stays null instead of DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? fromDate { get; set; }
        [DataMember]
        public bool? fromPortAlertAdded { get; set; }
        [DataMember]
        public string fromPortCountryCode { get; set; }
        [DataMember]
        public string fromPortId { get; set; }
        [DataMember]
        public string fromPortName { get; set; }
        [DataMember]
        public string fromStatus { get; set; }
        [DataMember]
        public bool? hasPortAgent { get; set; }
        [DataMember]
        public string plaId { get; set; }
        [DataMember]
        public string portLocationTypeName { get; set; }
        [DataMember]
        public bool? portServiceMapped { get; set; }
        [DataMember]
        public string posId { get; set; }
        [DataMember]
        public string vesId { get; set; }
        [DataMember]
        public string voyId { get; set; }
        [DataMember]
        public string voyageNo { get; set; }
    }
}
