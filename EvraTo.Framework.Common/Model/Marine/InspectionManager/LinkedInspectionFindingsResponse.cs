/*
 * One finding linked to another record. It holds the finding and inspection ids and references,
 * type and category, description, due date, assignee and responsible rank, role or third party,
 * action counts, and the VmaId, VmaSourcePkId and VmaRelatedPkId keys.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.InspectionManager
{
    [DataContract]
    public class LinkedInspectionFindingsResponse
    {
        [DataMember]
        public string AssignedToName { get; set; }
        [DataMember]
        public string CategoryName { get; set; }
        [DataMember]
        public int? ClearedActionCount { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string FindingId { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string InspectionReferenceNo { get; set; }
        [DataMember]
        public string InspectionTypeName { get; set; }
        /// <summary>
        /// ManageActionCount is a plain int that defaults to 0, while ClearedActionCount above is
        /// nullable, so only the cleared count can signal that no value was set.
        /// </summary>
        [DataMember]
        public int ManageActionCount { get; set; }
        [DataMember]
        public string VesselReferenceNo { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankName { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public string ThirdPartyPosition { get; set; }
        [DataMember]
        public string VlkIdResponsibility { get; set; }
        [DataMember]
        public string VmaId { get; set; }
        [DataMember]
        public string VmaSourcePkId { get; set; }
        [DataMember]
        public string VmaRelatedPkId { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string InspectionTypeId { get; set; }
        /// <summary>
        /// IsRootAndDirectClauseMandatory defaults to false when the producer does not set it.
        /// </summary>
        [DataMember]
        public bool IsRootAndDirectClauseMandatory { get; set; }
    }
}
