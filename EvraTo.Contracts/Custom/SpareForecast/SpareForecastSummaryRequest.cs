/*
 * Carries the filters for a spare forecast summary on one vessel: a date window, component, area
 * and category filters, and lists of job type, responsibility, status and operation type ids. It
 * also carries department, part name and maker reference text filters, job or spare grouping
 * switches and stock-threshold switches.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.SpareForecast
{
    [DataContract]
    public class SpareForecastSummaryRequest
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public List<string> MlaIdsOperationType { get; set; }
        [DataMember]
        public bool PartCriticality { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        /// <summary>
        /// Criticality and GetAllocatedSpares are nullable, so a caller can send no value, while
        /// PartCriticality is a plain bool that defaults to false.
        /// </summary>
        [DataMember]
        public bool? Criticality { get; set; }
        /// <summary>
        /// DepartmentIds is a single string, unlike the other multi-id filters, which are
        /// List&lt;string&gt;.
        /// </summary>
        [DataMember]
        public string DepartmentIds { get; set; }
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public bool? GetAllocatedSpares { get; set; }
        [DataMember]
        public bool GroupByJob { get; set; }
        [DataMember]
        public bool GroupBySpare { get; set; }
        [DataMember]
        public bool JobAtRisk { get; set; }
        [DataMember]
        public List<string> JobTypeIds { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public List<string> ResponsibilityIds { get; set; }
        /// <summary>
        /// Each RobBelow switch is a separate bool, and every one defaults to false when unset.
        /// </summary>
        [DataMember]
        public bool RobBelowAllocatedQuantity { get; set; }
        [DataMember]
        public bool RobBelowConsumptionRate { get; set; }
        [DataMember]
        public bool RobBelowOperationalMin { get; set; }
        [DataMember]
        public bool RobBelowRequiredQuantity { get; set; }
        [DataMember]
        public bool RobBelowTechnicalMin { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
        [DataMember]
        public string TopSystemAreaId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public List<string> WorkOrderStatusIds { get; set; }
    }
}
