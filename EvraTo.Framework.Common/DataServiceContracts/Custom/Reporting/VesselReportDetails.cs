/*
 * Describes one vessel report: its ids, name, description, file name, friendly id, group id,
 * Spname, display profile, ReportExportTypes format and Contextual flag. It also holds the
 * report's list of VesselReportParameter entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Reporting
{
    [DataContract]
    public class VesselReportDetails
    {
        /// <summary>
        /// Null rather than empty when the message omits it, because data-contract deserialization
        /// runs no constructor.
        /// </summary>
        [DataMember]
        public List<VesselReportParameter> ReportParameters { get; set; }
        [DataMember]
        public bool Contextual { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// Plain int, so an absent DisplayProfile arrives as 0.
        /// </summary>
        [DataMember]
        public int DisplayProfile { get; set; }
        [DataMember]
        public string Filename { get; set; }
        [DataMember]
        public string FriendlyId { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public ReportExportTypes ReportFormat { get; set; }
        [DataMember]
        public string ReportGroupId { get; set; }
        [DataMember]
        public string RetId { get; set; }
        [DataMember]
        public string RptId { get; set; }
        [DataMember]
        public string Spname { get; set; }
    }
}
