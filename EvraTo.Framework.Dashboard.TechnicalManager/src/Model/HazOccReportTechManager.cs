/*
 * Carries one report row of identifiers, vessel, office and fleet labels, status and type codes
 * with their descriptions, and dates.
 */
using EvraTo.Framework.Common.ViewModel;
using System;
namespace EvraTo.Framework.Dashboard.TechnicalManager.Model
{
    public class HazOccReportTechManager : BaseViewModel
    {
        public string Classification { get; set; }
        /// <summary>
        /// Only CloseDate is nullable, so it can be left null, while IncidentDate and ReportDate
        /// hold DateTime.MinValue when unset; these auto-properties raise no change notification.
        /// </summary>
        public DateTime? CloseDate { get; set; }
        public string ImrId { get; set; }
        public DateTime IncidentDate { get; set; }
        public DateTime ReportDate { get; set; }
        public string ReportStatusDesc { get; set; }
        public string ReportStatusId { get; set; }
        public string ReportTypeDesc { get; set; }
        public string ReportTypeId { get; set; }
        public string ShipRefNo { get; set; }
        public string VesId { get; set; }
        public string VesselName { get; set; }
        public string Office { get; set; }
        public string Fleet { get; set; }
    }
}
