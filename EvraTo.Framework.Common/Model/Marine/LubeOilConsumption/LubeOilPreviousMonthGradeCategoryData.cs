/*
 * Serializable totals for one grade category of a vessel's previous month: grades in use, supply,
 * adjustment, consumption and closing stock; the dashboard response carries a list of these.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.LubeOilConsumption
{
    [DataContract]
    public class LubeOilPreviousMonthGradeCategoryData
    {
        [DataMember]
        public string GradeCategory { get; set; }
        [DataMember]
        public string GradeCategoryId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// Every total is nullable, so a category without data can send null rather than 0.
        /// </summary>
        [DataMember]
        public int? TotalGradesInUse { get; set; }
        [DataMember]
        public decimal? TotalSupply { get; set; }
        [DataMember]
        public decimal? TotalAdjustment { get; set; }
        [DataMember]
        public decimal? TotalConsumption { get; set; }
        [DataMember]
        public decimal? TotalClosingStock { get; set; }
    }
}
