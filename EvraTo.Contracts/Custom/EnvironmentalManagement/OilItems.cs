/*
 * Describes one oil record book item, with where it applies, its code, its parent link and whether
 * it takes an option or a value.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class OilItems
    {
        [DataMember]
        public bool ApplicableAtSea { get; set; }
        [DataMember]
        public bool ApplicableAtport { get; set; }
        /// <summary>
        /// Nullable, so an item can have no number.
        /// </summary>
        [DataMember]
        public decimal? EnoItemNo { get; set; }
        [DataMember]
        public string EalIdOptionType { get; set; }
        [DataMember]
        public string EnoDescription { get; set; }
        [DataMember]
        public string EnoId { get; set; }
        /// <summary>
        /// Links a sub-item to its parent item. A top-level item leaves it unset.
        /// </summary>
        [DataMember]
        public string EnoParentId { get; set; }
        /// <summary>
        /// Three states: true, false or null, where null means not specified.
        /// </summary>
        [DataMember]
        public bool? IsLatLongApplicable { get; set; }
        [DataMember]
        public string EnoCode { get; set; }
        /// <summary>
        /// Independent of IsValueType, so both flags may be set or both clear.
        /// </summary>
        [DataMember]
        public bool IsOptionType { get; set; }
        [DataMember]
        public bool IsValueType { get; set; }
    }
}
