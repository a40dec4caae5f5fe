/*
 * Returns one compliance rule with its settings, display colour, owning customer, audit fields
 * with user names, and descriptions for its event and validity type codes.
 * RuleMasterResponseExtensions turns it into the item shapes the template grids use, and Id
 * becomes the string TmcId, so rule 7 gives "7".
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class RuleMasterResponse
    {
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// Decimal, so a rule can sort between two others, for example 1.5 between 1 and 2.
        /// </summary>
        [DataMember]
        public decimal SortOrder { get; set; }
        [DataMember]
        public bool Active { get; set; }
        [DataMember]
        public string RuleShortCode { get; set; }
        [DataMember]
        public bool IsMandatory { get; set; }
        [DataMember]
        public string RuleDescription { get; set; }
        [DataMember]
        public string RuleType { get; set; }
        /// <summary>
        /// Each period is a number paired with a separate unit string; nothing here converts units
        /// or checks that a unit is set when its number is.
        /// </summary>
        [DataMember]
        public int? GracePeriod { get; set; }
        [DataMember]
        public string GracePeriodUnit { get; set; }
        [DataMember]
        public int? Validity { get; set; }
        [DataMember]
        public string ValidityUnit { get; set; }
        [DataMember]
        public string EventTypeCode { get; set; }
        [DataMember]
        public string ValidityTypeCode { get; set; }
        [DataMember]
        public string Color { get; set; }
        [DataMember]
        public string ColorName { get; set; }
        [DataMember]
        public string CustomerId { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public string CreatedByName { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public string ModifiedBy { get; set; }
        [DataMember]
        public string ModifiedByName { get; set; }
        [DataMember]
        public DateTime? ModifiedOn { get; set; }
        [DataMember]
        public int? PostSignOffValidity { get; set; }
        [DataMember]
        public string PostSignOffValidityUnit { get; set; }
        [DataMember]
        public string EventTypeDescription { get; set; }
        [DataMember]
        public string ValidityTypeDescription { get; set; }
        [DataMember]
        public bool ValidAtSignOn { get; set; }
        [DataMember]
        public bool ValidThroughSignOff { get; set; }
    }
}
