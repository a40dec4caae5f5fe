/*
 * One row of an inspection listing for a vessel: inspection type, company, location and dates,
 * status and screening details, finding and defect counts, and vessel name, type, age and build
 * date. InspectionStatus holds a list of InspectionsFilter items, while Status and ScreeningStatus
 * are plain strings. TotalRecords sits on each row, next to per-row counts such as Total,
 * Outstanding, Overdue and Cleared.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class VesselInspectionMenuItem
    {
        [DataMember]
        public string CompanyName { get; set; }
        /// <summary>
        /// Non-nullable, unlike DateClosed, NextDueDate and ScreeningDate, so a missing inspection
        /// date arrives as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime InspectionDate { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        /// <summary>
        /// A list that is null when omitted, so readers must check before iterating.
        /// </summary>
        [DataMember]
        public List<InspectionsFilter> InspectionStatus { get; set; }
        [DataMember]
        public string InspectionTypeName { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public DateTime? DateClosed { get; set; }
        [DataMember]
        public string RequiredDocumentTypes { get; set; }
        [DataMember]
        public string TplId { get; set; }
        [DataMember]
        public int Cleared { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public bool IsInspectionOverdue { get; set; }
        [DataMember]
        public bool IsRootAndDirectClauseMandatory { get; set; }
        [DataMember]
        public DateTime? NextDueDate { get; set; }
        [DataMember]
        public int Outstanding { get; set; }
        [DataMember]
        public int Overdue { get; set; }
        [DataMember]
        public string ScreeningCompanyName { get; set; }
        [DataMember]
        public DateTime? ScreeningDate { get; set; }
        [DataMember]
        public string ScreeningStatus { get; set; }
        [DataMember]
        public string ScreeningStatusId { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public int Total { get; set; }
        /// <summary>
        /// A string, not a number, passed as given.
        /// </summary>
        [DataMember]
        public string VesselAge { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public string InspectionTypeId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime? VesselBuilt { get; set; }
        [DataMember]
        public string OMAId { get; set; }
        [DataMember]
        public string ActionCode { get; set; }
        [DataMember]
        public int LinkedDefectCount { get; set; }
        [DataMember]
        public int TotalRecords { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public int TotalFindingCount { get; set; }
        [DataMember]
        public string InspectionRequiredDateTypeDetail { get; set; }
        /// <summary>
        /// Nullable, so null marks a row with no version rather than version 0.
        /// </summary>
        [DataMember]
        public int? InspectionVersion { get; set; }
    }
}
