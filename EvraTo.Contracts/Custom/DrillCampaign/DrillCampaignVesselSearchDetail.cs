/*
 * Describes one search result row with schedule and reschedule dates, interval values, texts and
 * several deletion flags. Category holds a DrillCampaignCategory enum value, while CategoryName
 * carries a separate string.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.DrillCampaign
{
    [DataContract]
    public class DrillCampaignVesselSearchDetail
    {
        [DataMember]
        public string VdcId { get; set; }
        /// <summary>
        /// A nullable enum, so a row with no category keeps null. The data-contract serializer
        /// writes enums by member name, so a value the receiving side does not define fails to
        /// deserialize.
        /// </summary>
        [DataMember]
        public DrillCampaignCategory? Category { get; set; }
        [DataMember]
        public string GroupName { get; set; }
        [DataMember]
        public string GroupId { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string RefNo { get; set; }
        [DataMember]
        public int? IntervalValue { get; set; }
        [DataMember]
        public string IntervalType { get; set; }
        [DataMember]
        public string IntervalTypeShortCode { get; set; }
        [DataMember]
        public string Responsibility { get; set; }
        /// <summary>
        /// CurrentdueDate, DueDateBeforeResc, LastDoneDate, RescheduledDate and ReqRescheduledDate
        /// are all nullable, so each may be null on its own. The lower-case d in CurrentdueDate is
        /// kept in the serialized name.
        /// </summary>
        [DataMember]
        public DateTime? CurrentdueDate { get; set; }
        [DataMember]
        public DateTime? DueDateBeforeResc { get; set; }
        [DataMember]
        public DateTime? LastDoneDate { get; set; }
        [DataMember]
        public string ResponsibilityShortCode { get; set; }
        [DataMember]
        public bool IsStanding { get; set; }
        [DataMember]
        public string VdcDescription { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public DateTime? RescheduledDate { get; set; }
        [DataMember]
        public DateTime? ReqRescheduledDate { get; set; }
        [DataMember]
        public string DcdId { get; set; }
        [DataMember]
        public string Remark { get; set; }
        [DataMember]
        public string IntervalTypeCodeDesc { get; set; }
        [DataMember]
        public string TypeName { get; set; }
        [DataMember]
        public string CategoryName { get; set; }
        [DataMember]
        public string Reason { get; set; }
        /// <summary>
        /// IsDeleted and the five other deletion flags below are separate plain bools, each
        /// defaulting to false. None of them is computed from the others in this type.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string ReasonToDelete { get; set; }
        [DataMember]
        public bool CategoryDeleted { get; set; }
        [DataMember]
        public bool GroupDeleted { get; set; }
        [DataMember]
        public bool TypeDeleted { get; set; }
        [DataMember]
        public bool MappingDeleted { get; set; }
        [DataMember]
        public bool DcdDeleted { get; set; }
    }
}
