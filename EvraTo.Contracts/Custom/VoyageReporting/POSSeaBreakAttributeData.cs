/*
 * Serializable row of sea-break attribute data. It holds names for the attribute, fuel type and
 * grade, the Sba and Plk identifiers, a tank with its capacity, an optional value with a reason,
 * an int SortIndex, and deleted, read-only and view-only flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class POSSeaBreakAttributeData
    {
        [DataMember]
        public string AttributeName { get; set; }
        [DataMember]
        public string FuelTypeName { get; set; }
        [DataMember]
        public string GradeName { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsReadOnly { get; set; }
        [DataMember]
        public bool IsViewOnly { get; set; }
        [DataMember]
        public string PlkIdAttribute { get; set; }
        [DataMember]
        public string PlkIdFuelType { get; set; }
        [DataMember]
        public string SbaGradeId { get; set; }
        [DataMember]
        public string SbaId { get; set; }
        [DataMember]
        public string SbaReason { get; set; }
        [DataMember]
        public string SbaTankId { get; set; }
        /// <summary>
        /// SbaValue is decimal? and TankCapacity is float?. C# has no implicit conversion between
        /// decimal and float, so comparing the two needs an explicit cast.
        /// </summary>
        [DataMember]
        public decimal? SbaValue { get; set; }
        [DataMember]
        public int SortIndex { get; set; }
        [DataMember]
        public string SpbId { get; set; }
        [DataMember]
        public float? TankCapacity { get; set; }
        [DataMember]
        public string TankName { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
