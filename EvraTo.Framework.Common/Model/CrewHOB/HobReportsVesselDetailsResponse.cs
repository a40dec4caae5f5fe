/*
 * Full vessel row for a HOB report: identifiers, report name and status, crew counts, confirmation
 * details, report dates, vessel report and invoice status, the invoicing company and the budget
 * count. It repeats every member of HOBVesselReportDetailResponse under the same names and types.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewHOB
{
    [DataContract]
    public class HobReportsVesselDetailsResponse
    {
        [DataMember]
        public string HrpId { get; set; }
        [DataMember]
        public string HobGroupId { get; set; }
        [DataMember]
        public string HvsId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string ReportName { get; set; }
        /// <summary>
        /// HobReportStatus is text only, while the vessel report, invoice type and invoice status
        /// each come as an id plus a text, such as VesselReportStatusId and VesselReportStatus.
        /// </summary>
        [DataMember]
        public string HobReportStatus { get; set; }
        /// <summary>
        /// OnboardCrewCount, ConfirmedCrewCount and ExcludedCrewCount are nullable and set on their
        /// own. No count is derived from another, and null is kept apart from 0.
        /// </summary>
        [DataMember]
        public int? OnboardCrewCount { get; set; }
        [DataMember]
        public int? ConfirmedCrewCount { get; set; }
        [DataMember]
        public int? ExcludedCrewCount { get; set; }
        [DataMember]
        public string ResponsiblePerson { get; set; }
        [DataMember]
        public DateTime? ConfirmedOn { get; set; }
        [DataMember]
        public string ConfirmedBy { get; set; }
        [DataMember]
        public DateTime? HobReportStartDate { get; set; }
        [DataMember]
        public DateTime? HobReportEndDate { get; set; }
        [DataMember]
        public string VesselReportStatusId { get; set; }
        [DataMember]
        public string VesselReportStatus { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public DateTime? ReportGenerated { get; set; }
        [DataMember]
        public string VesselInvoiceTypeId { get; set; }
        [DataMember]
        public string VesselInvoiceType { get; set; }
        [DataMember]
        public int? VesselBudgetCount { get; set; }
        [DataMember]
        public string VesselInvoiceStatus { get; set; }
        [DataMember]
        public string VesselInvoiceStatusId { get; set; }
        [DataMember]
        public string InvoicingCompanyId { get; set; }
        [DataMember]
        public string InvoicingCompany { get; set; }
        [DataMember]
        public string WelnerenId { get; set; }
        /// <summary>
        /// IsInBetweenManagmentAvailable keeps its spelling because no DataMember Name is set, so
        /// renaming the property changes the serialized member name.
        /// </summary>
        [DataMember]
        public bool IsInBetweenManagmentAvailable { get; set; }
    }
}
