/*
 * Restriction record that joins several ids to a restriction type and an operator, with one value
 * slot for each kind of data. ItrValue, ItrValueBit, ItrValueText and ItrDate are all nullable, so
 * slots that do not apply can travel as null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionTypeRestriction
    {
        [DataMember]
        public string ItrId { get; set; }
        [DataMember]
        public string VgtId { get; set; }
        [DataMember]
        public string VtyId { get; set; }
        [DataMember]
        public string VrpId { get; set; }
        [DataMember]
        public string IalIdRestrictionType { get; set; }
        [DataMember]
        public string IalIdMathematicalOperator { get; set; }
        /// <summary>
        /// A decimal keeps exact base-10 digits, so a threshold such as 0.1 round-trips without
        /// binary rounding.
        /// </summary>
        [DataMember]
        public decimal? ItrValue { get; set; }
        [DataMember]
        public bool? ItrValueBit { get; set; }
        [DataMember]
        public string ItrValueText { get; set; }
        [DataMember]
        public DateTime? ItrDate { get; set; }
        /// <summary>
        /// ItrDeleted is a plain flag that defaults to false.
        /// </summary>
        [DataMember]
        public bool ItrDeleted { get; set; }
    }
}
