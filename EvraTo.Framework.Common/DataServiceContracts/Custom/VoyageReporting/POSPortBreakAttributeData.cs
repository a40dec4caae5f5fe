/*
 * Holds one attribute row of a break, with its fuel type, grade, tank and value, as a data
 * contract whose every property is serialized under its own name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.VoyageReporting
{
    [DataContract]
    public class POSPortBreakAttributeData
    {
        [DataMember]
        public string AttributeName { get; set; }
        [DataMember]
        public string FuelTypeName { get; set; }
        [DataMember]
        public string GradeName { get; set; }
        /// <summary>
        /// The three flags are plain bool, so a sender that omits one leaves it false.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsReadOnly { get; set; }
        [DataMember]
        public bool IsViewOnly { get; set; }
        [DataMember]
        public string PbaGradeId { get; set; }
        [DataMember]
        public string PbaId { get; set; }
        [DataMember]
        public string PbaReason { get; set; }
        [DataMember]
        public string PbaTankId { get; set; }
        /// <summary>
        /// PbaValue is nullable, so a missing value stays apart from a reading of zero.
        /// </summary>
        [DataMember]
        public decimal? PbaValue { get; set; }
        [DataMember]
        public string PlkIdAttribute { get; set; }
        [DataMember]
        public string PlkIdFuelType { get; set; }
        [DataMember]
        public string PpbId { get; set; }
        /// <summary>
        /// SortIndex is a non-nullable int that stays 0 when not set, so unset rows all share index
        /// 0.
        /// </summary>
        [DataMember]
        public int SortIndex { get; set; }
        [DataMember]
        public float? TankCapacity { get; set; }
        [DataMember]
        public string TankName { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
