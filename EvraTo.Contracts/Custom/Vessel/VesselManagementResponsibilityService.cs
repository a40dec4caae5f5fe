/*
 * Describes one responsibility under a vessel management record: the responsible user,
 * responsibility type, department, validity dates, sequence, flags and payroll email feature
 * choices.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class VesselManagementResponsibilityService
    {
        [DataMember]
        public UserSearchResponse ResponsibleUser { get; set; }
        [DataMember]
        public DateTime? ValidFromDate { get; set; }
        [DataMember]
        public DateTime? ValidToDate { get; set; }
        [DataMember]
        public string ResponsibilityTypeId { get; set; }
        /// <summary>
        /// Each VesselResponsibilityEmailFeature carries its own IsSelected flag, so the list can
        /// also hold unselected entries.
        /// </summary>
        [DataMember]
        public List<VesselResponsibilityEmailFeature> PayrollEmailFeatures { get; set; }
        [DataMember]
        public string ResponsibilityType { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public int? Sequence { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsKeyContact { get; set; }
        [DataMember]
        public string ResponsibilityServiceId { get; set; }
        /// <summary>
        /// Here MaxDateValidateTo and MinDateValidateFrom are lists of strings, whereas
        /// VesselManagementOfficeService declares single strings under the same names, so shared
        /// code cannot treat them alike.
        /// </summary>
        [DataMember]
        public List<string> MaxDateValidateTo { get; set; }
        [DataMember]
        public List<string> MinDateValidateFrom { get; set; }
        [DataMember]
        public string VesselManagementId { get; set; }
        [DataMember]
        public string ResponsibilityFullName { get; set; }
        [DataMember]
        public bool IsIncludeAsCrewAppraiser { get; set; }
    }
}
