/*
 * Collects the filter, scope and paging options for an inspections overview across vessels. These
 * cover the date range, inspection types, finding and Coc states, port or sea position, and
 * vessel, fleet, office, company and port scopes. Paging comes through a PagedRequest.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class InspectionsOverviewForVesselsRequest
    {
        /// <summary>
        /// Both date bounds are nullable, so either end of the range may be left open.
        /// </summary>
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        /// <summary>
        /// This is a nullable value type, so null means no filter value was sent.
        /// </summary>
        [DataMember]
        public InspectionsFilter? InspectionsFilter { get; set; }
        [DataMember]
        public bool IsAllSelected { get; set; }
        /// <summary>
        /// Single ids sit beside list forms such as InspectionTypeIds and VesselIds. Each is
        /// serialized on its own, and the class does not reconcile them.
        /// </summary>
        [DataMember]
        public string InspectiontypeId { get; set; }
        [DataMember]
        public bool IsClosed { get; set; }
        /// <summary>
        /// Each list may arrive null or empty, and these two states are distinct values.
        /// </summary>
        [DataMember]
        public List<string> InspectionFindingTypes { get; set; }
        [DataMember]
        public string FilterString { get; set; }
        [DataMember]
        public string FleetId { get; set; }
        [DataMember]
        public List<string> InspectionTypeIds { get; set; }
        [DataMember]
        public bool IsFindingOutstanding { get; set; }
        [DataMember]
        public bool IsFindingOverdue { get; set; }
        [DataMember]
        public bool IsPendingClosure { get; set; }
        [DataMember]
        public string MenuType { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string DepartmentMemberId { get; set; }
        [DataMember]
        public List<string> DetentionStatusIds { get; set; }
        [DataMember]
        public string OfficeId { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public List<string> VesselIds { get; set; }
        /// <summary>
        /// This is a non-nullable int, so an omitted value reads 0.
        /// </summary>
        [DataMember]
        public int InDays { get; set; }
        /// <summary>
        /// The many bool switches all default to false when omitted, so a sender must set each one
        /// it needs.
        /// </summary>
        [DataMember]
        public bool IsAtPort { get; set; }
        [DataMember]
        public bool IsAtSea { get; set; }
        [DataMember]
        public bool IsDue { get; set; }
        [DataMember]
        public bool IsOverdue { get; set; }
        [DataMember]
        public PagedRequest PageRequest { get; set; }
        [DataMember]
        public string InspectorName { get; set; }
        [DataMember]
        public bool IsDetention { get; set; }
        [DataMember]
        public bool IsShowDetained { get; set; }
        [DataMember]
        public string VesselFlag { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public string Where { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public bool IsClosedCoc { get; set; }
        [DataMember]
        public bool IsDeletedInspection { get; set; }
        [DataMember]
        public bool IsExpiredCoc { get; set; }
        [DataMember]
        public bool IsOpenCoc { get; set; }
    }
}
