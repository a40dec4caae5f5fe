/*
 * Describes a budget report request: which request and management type, whether it is for
 * submission, and the report option and export format.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetReportRequest
    {
        [DataMember]
        public bool IsSubmitToGmBm { get; set; }
        [DataMember]
        public string RequestId { get; set; }
        [DataMember]
        public string ManagementTypeId { get; set; }
        /// <summary>
        /// Resolves to the memberless class of this namespace, so it serializes as an empty
        /// element.
        /// </summary>
        [DataMember]
        public CreatePresentationReportOptions ReportOption { get; set; }
        [DataMember]
        public ReportExportTypes ExportType { get; set; }
    }
}
