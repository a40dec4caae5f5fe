/*
 * Response row for a finding linked to orders: the finding and its inspection, its category,
 * responsibility by rank, role or third party, its status, its due dates and its action counts.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class LinkedOrdersFindingResponse
    {
        [DataMember]
        public string AssignedToName { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string CategoryName { get; set; }
        /// <summary>
        /// Nullable count, while ManageActionCount is a plain int, so an absent cleared count is
        /// null but an absent manage count reads as 0.
        /// </summary>
        [DataMember]
        public int? ClearedActionCount { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// DueClearDate and DueDate are separate nullable dates, and either may be null
        /// independently.
        /// </summary>
        [DataMember]
        public DateTime? DueClearDate { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string FindingId { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string InspectionReferenceNo { get; set; }
        [DataMember]
        public string InspectionTypeId { get; set; }
        [DataMember]
        public string InspectionTypeName { get; set; }
        [DataMember]
        public int ManageActionCount { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankName { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        /// <summary>
        /// Status is free text, not an enum, so any value the service sends passes through
        /// unchanged.
        /// </summary>
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string ThirdPartyPosition { get; set; }
        [DataMember]
        public string VesselReferenceNo { get; set; }
        [DataMember]
        public string VlkIdResponsibility { get; set; }
    }
}
