/*
 * Describes a vessel cost report header: its ids, descriptions, report types and title, a chart
 * type enum, the chart id, who updated it and when, and counts of mapped fleets and vessels.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class VesselCostReportHeaderResponseMain
    {
        [DataMember]
        public string RdhId { get; set; }
        [DataMember]
        public string RdmId { get; set; }
        [DataMember]
        public string RdhDescription { get; set; }
        [DataMember]
        public string RdhReportType { get; set; }
        [DataMember]
        public string RdhReportTitle { get; set; }
        /// <summary>
        /// ChartType is a non-nullable enum, so an omitted value becomes the enum's zero value and
        /// cannot be told apart from that value being sent on purpose.
        /// </summary>
        [DataMember]
        public ReportDefinitionType ChartType { get; set; }
        [DataMember]
        public string RdmDescription { get; set; }
        [DataMember]
        public string RdhChartId { get; set; }
        /// <summary>
        /// UpdatedOn is non-nullable, so when absent it becomes DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime UpdatedOn { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public string RdmReportType { get; set; }
        /// <summary>
        /// RdfMappedFleets and RdfMappedVessels are plain ints, so a missing count reads as 0.
        /// </summary>
        [DataMember]
        public int RdfMappedFleets { get; set; }
        [DataMember]
        public int RdfMappedVessels { get; set; }
    }
}
