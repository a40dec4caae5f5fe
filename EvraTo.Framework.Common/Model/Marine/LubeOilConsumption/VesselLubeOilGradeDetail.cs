/*
 * Data contract for one lube oil grade as it applies to a piece of vessel equipment. It carries
 * component and grade identifiers with display names, the grade's nullable GradeTbnValue, unit
 * details, feed-rate and system-oil limits, and four flags. The decimal limits are nullable, so a
 * missing limit arrives as null rather than as zero. Each property is a DataMember with no
 * explicit Name, so renaming a property also changes its serialized element name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.LubeOilConsumption
{
    [DataContract]
    public class VesselLubeOilGradeDetail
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
        [DataMember]
        public decimal? MaxEquipmentSystemOil { get; set; }
        [DataMember]
        public decimal? MaxCloFeedRateApplicable { get; set; }
        [DataMember]
        public decimal? MinCloFeedRateApplicable { get; set; }
        [DataMember]
        public string GradeCategoryParamter { get; set; }
        /// <summary>
        /// All four flags are non-nullable, so an absent value deserializes as false. Equipment
        /// flags and grade-category flags are separate members, and nothing in this contract
        /// combines them.
        /// </summary>
        [DataMember]
        public bool EquipmentUsesSystemOil { get; set; }
        [DataMember]
        public bool GradeCategoryCaptureSumpOilInSystem { get; set; }
        [DataMember]
        public bool EquipmentCloFeedRateApplicable { get; set; }
        [DataMember]
        public bool GradeCategoryCaptureCylinderOilFeedRate { get; set; }
    }
}
