/*
 * Describes one SEEMP target over a required date range: its type, category and subcategory names,
 * a comment, a unit and a deletion flag. The target value is a string; IsNumeric tells the
 * consumer whether it is meant to be read as a number.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP
{
    [DataContract]
    public class SeempTargetDetail
    {
        [DataMember]
        public string StmId { get; set; }
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public string TargetTypeId { get; set; }
        [DataMember]
        public string TargetTypeName { get; set; }
        [DataMember]
        public string Target { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string ScaIdSubCategory { get; set; }
        [DataMember]
        public string SubCategoryName { get; set; }
        [DataMember]
        public string CategoryName { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public bool IsNumeric { get; set; }
        [DataMember]
        public string Unit { get; set; }
    }
}
