/*
 * Combines the Rmh and Rdm identifiers, descriptions and report types of a master chart report
 * definition with an update stamp.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class MasterChartReportDefinitionDetail
    {
        [DataMember]
        public string RmhChartId { get; set; }
        [DataMember]
        public string RmhId { get; set; }
        [DataMember]
        public string RmhDescription { get; set; }
        [DataMember]
        public string RmhReportTitle { get; set; }
        [DataMember]
        public string RmhRepType { get; set; }
        [DataMember]
        public string RdmId { get; set; }
        /// <summary>
        /// Non-nullable, so an unset time is DateTime.MinValue, unlike the nullable stamps in other
        /// contracts here.
        /// </summary>
        [DataMember]
        public DateTime UpdatedOn { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public string RdmDescription { get; set; }
        [DataMember]
        public string RdmReportType { get; set; }
    }
}
