/*
 * Forms a tree of category comments for a SEEMP entry: each node holds a comment, target and
 * measured figures, units and display strings, and nests child nodes of the same type in
 * SubCategoryComment. ParentId is a separate string field, so the nesting and any parent
 * identifier are independent and nothing here keeps them consistent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP
{
    [DataContract]
    public class SeempVesselMasterComment
    {
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string ScaId { get; set; }
        [DataMember]
        public string SphId { get; set; }
        [DataMember]
        public string CategoryName { get; set; }
        [DataMember]
        public string Unit { get; set; }
        [DataMember]
        public string SpcId { get; set; }
        [DataMember]
        public string ParentId { get; set; }
        [DataMember]
        public bool Delete { get; set; }
        [DataMember]
        public string TargetValue { get; set; }
        [DataMember]
        public string TargetComment { get; set; }
        /// <summary>
        /// float keeps about seven significant digits, unlike the decimal EEDI fields, so these
        /// values carry less precision.
        /// </summary>
        [DataMember]
        public float? RollingAverage { get; set; }
        [DataMember]
        public float? MeasuredValue { get; set; }
        [DataMember]
        public bool IsNumeric { get; set; }
        [DataMember]
        public decimal? EEDI { get; set; }
        [DataMember]
        public decimal? EEDICertificate { get; set; }
        [DataMember]
        public List<SeempVesselMasterComment> SubCategoryComment { get; set; }
        [DataMember]
        public string ExpectedSludgeValue { get; set; }
        [DataMember]
        public string MeasuredValueWithUnit { get; set; }
        [DataMember]
        public string RollingAverageUnit { get; set; }
        [DataMember]
        public string TotalConsumptionValue { get; set; }
        [DataMember]
        public string TotalSludgeValue { get; set; }
    }
}
