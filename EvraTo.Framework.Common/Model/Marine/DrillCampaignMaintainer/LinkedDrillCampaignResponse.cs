/*
 * Data contract for one linked row: title, category, responsibility, status, interval description
 * and value, a current due date, and the VdcId and Vma link ids.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DrillCampaignMaintainer
{
    [DataContract]
    public class LinkedDrillCampaignResponse
    {
        [DataMember]
        public string CategoryName { get; set; }
        /// <summary>
        /// The interval type comes three ways, as IntervalType, its description and its short code,
        /// all plain strings.
        /// </summary>
        [DataMember]
        public string IntervalType { get; set; }
        [DataMember]
        public string IntervalTypeCodeDesc { get; set; }
        [DataMember]
        public string IntervalTypeShortCode { get; set; }
        /// <summary>
        /// IntervalValue is int?, so a row without a value stays null.
        /// </summary>
        [DataMember]
        public int? IntervalValue { get; set; }
        /// <summary>
        /// IsDeleted is a plain bool and reads false when omitted.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string Responsibility { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string VdcId { get; set; }
        [DataMember]
        public string VmaId { get; set; }
        [DataMember]
        public string VmaSourcePkId { get; set; }
        [DataMember]
        public string VmaRelatedPkId { get; set; }
        [DataMember]
        public DateTime? CurrentdueDate { get; set; }
    }
}
