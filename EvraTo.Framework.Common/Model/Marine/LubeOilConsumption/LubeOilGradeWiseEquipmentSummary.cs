/*
 * Serializable summary row repeating the grade and quantity fields of the consumption detail for a
 * component, and nesting further rows of its own type in EquipmentWiseGradeData, so the data forms
 * a tree. Nothing in the class limits how deep that tree goes, so code walking it recursively
 * depends on the sender to keep it finite.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.LubeOilConsumption
{
    [DataContract]
    public class LubeOilGradeWiseEquipmentSummary
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string GrdId { get; set; }
        [DataMember]
        public string GradeName { get; set; }
        [DataMember]
        public decimal? GradeTbnValue { get; set; }
        [DataMember]
        public string VlkIdGradeCategory { get; set; }
        [DataMember]
        public string GradeCategory { get; set; }
        [DataMember]
        public string UnitId { get; set; }
        [DataMember]
        public string UnitDescription { get; set; }
        /// <summary>
        /// Quantity fields are nullable decimals, so null marks a missing figure rather than zero.
        /// </summary>
        [DataMember]
        public decimal? LastMonthRob { get; set; }
        [DataMember]
        public decimal? OpeningStock { get; set; }
        [DataMember]
        public decimal? SumpOilInSystem { get; set; }
        [DataMember]
        public decimal? Supply { get; set; }
        [DataMember]
        public decimal? Consumption { get; set; }
        [DataMember]
        public decimal? CurrentRob { get; set; }
        [DataMember]
        public decimal? AdjustmentQuantity { get; set; }
        [DataMember]
        public string MlaIdReason { get; set; }
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public decimal? TotalRob { get; set; }
        [DataMember]
        public decimal? MinCylinderOilFeedRate { get; set; }
        [DataMember]
        public decimal? MaxCylinderOilFeedRate { get; set; }
        [DataMember]
        public decimal? AverageBHP { get; set; }
        /// <summary>
        /// The nested list is null unless assigned, which is where a recursive walk stops at a
        /// leaf.
        /// </summary>
        [DataMember]
        public List<LubeOilGradeWiseEquipmentSummary> EquipmentWiseGradeData { get; set; }
    }
}
