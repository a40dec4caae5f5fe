/*
 * Links a vessel to its chart and client chart by name and id, with the company id, chart header
 * id, and a nullable financial year start.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class VesselChartInfo
    {
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string ChartName { get; set; }
        [DataMember]
        public string ClientChartName { get; set; }
        [DataMember]
        public string ChartId { get; set; }
        [DataMember]
        public string ClientChartId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        /// <summary>
        /// CoyFinancialYearStart is nullable, so a missing start date arrives as null.
        /// </summary>
        [DataMember]
        public DateTime? CoyFinancialYearStart { get; set; }
        [DataMember]
        public string ChartHeaderId { get; set; }
    }
}
