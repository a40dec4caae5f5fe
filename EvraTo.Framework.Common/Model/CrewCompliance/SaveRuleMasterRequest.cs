/*
 * Carries the editable fields of a compliance rule for saving: code, description, order, flags,
 * validity and grace settings and colour. Unlike RuleMasterResponse it has no rule type, customer,
 * audit or type description fields, so those cannot be set through it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class SaveRuleMasterRequest
    {
        /// <summary>
        /// Not nullable, so a request sent without an id arrives as 0; the class itself does not
        /// tell a new rule from an existing one.
        /// </summary>
        [DataMember]
        public int Id { get; set; }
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
        public bool ValidAtSignOn { get; set; }
        [DataMember]
        public bool ValidThroughSignOff { get; set; }
        [DataMember]
        public int? PostSignOffValidity { get; set; }
        [DataMember]
        public string PostSignOffValidityUnit { get; set; }
        [DataMember]
        public string Color { get; set; }
        [DataMember]
        public string ColorName { get; set; }
    }
}
