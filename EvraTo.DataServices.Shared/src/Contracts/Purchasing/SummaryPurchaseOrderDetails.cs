/*
 * Summarises a purchase order through counts and flags: item, memo and attachment counts, notes
 * and hazard markers, the port and expected date, and priority reason and project text.
 * ItemsCount, MemoCount and AttachmentCount are plain ints, so a count that is omitted reads as 0,
 * the same as a real zero.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class SummaryPurchaseOrderDetails
    {
        [DataMember]
        public int ItemsCount { get; set; }
        [DataMember]
        public bool HasNotes { get; set; }
        [DataMember]
        public int MemoCount { get; set; }
        [DataMember]
        public int AttachmentCount { get; set; }
        /// <summary>
        /// HasFlightDetails, ApplicableForDryDock and IsRollingPO are nullable and can be unknown.
        /// HasNotes, HasMaterialDeclarationReceived and IsHazardousOrder always read as true or
        /// false.
        /// </summary>
        [DataMember]
        public bool? HasFlightDetails { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public DateTime? ExpectedDate { get; set; }
        [DataMember]
        public bool HasMaterialDeclarationReceived { get; set; }
        [DataMember]
        public bool IsHazardousOrder { get; set; }
        [DataMember]
        public string ItsId { get; set; }
        [DataMember]
        public string ItsCode { get; set; }
        [DataMember]
        public bool? ApplicableForDryDock { get; set; }
        [DataMember]
        public string ProjectDescription { get; set; }
        [DataMember]
        public string PatIdPriorityReason { get; set; }
        [DataMember]
        public string PriorityReasonShortCode { get; set; }
        [DataMember]
        public string PriorityReasonDescription { get; set; }
        [DataMember]
        public string PriorityJustification { get; set; }
        [DataMember]
        public bool? IsRollingPO { get; set; }
    }
}
