/*
 * Carries one spare-part row from a spare search as a serializable data contract: the part's ids
 * and names, its unit and references, its stock levels and its criticality flags. It has no
 * behaviour, so each value arrives exactly as the sender set it. Its stock and criticality members
 * have the same names and types as those in PMSLibraryPartsConsumables.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.SpareMaintainer
{
    [DataContract]
    public class GenericSpareSearchResponse
    {
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public bool IsCertificateRequired { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        /// <summary>
        /// This is a non-nullable int, so a payload that omits it deserializes as 0. A count of
        /// zero therefore cannot be told apart from a missing count.
        /// </summary>
        [DataMember]
        public int MappedComponentsCount { get; set; }
        [DataMember]
        public string MeasurementUnit { get; set; }
        [DataMember]
        public string SpareId { get; set; }
        [DataMember]
        public string VesselInventoryName { get; set; }
        [DataMember]
        public bool IsDangerousGoods { get; set; }
        /// <summary>
        /// This and the other stock levels are int?, so null means no level was sent, while 0 is an
        /// explicit level of zero.
        /// </summary>
        [DataMember]
        public int? MinimumStock { get; set; }
        /// <summary>
        /// IsCritical, IsTechnicalCritical and IsOperationalCritical are three independent flags.
        /// Nothing here derives one from another, so each is carried as sent.
        /// </summary>
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public int? TechnicalMinimumStock { get; set; }
        [DataMember]
        public int? OperationalMinimumStock { get; set; }
        [DataMember]
        public bool IsConsumable { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public int? RecommendedROB { get; set; }
        [DataMember]
        public int? MinimumReorderLevel { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public int? NumberFitted { get; set; }
        [DataMember]
        public bool IsTechnicalCritical { get; set; }
        [DataMember]
        public bool IsOperationalCritical { get; set; }
        [DataMember]
        public string ParId { get; set; }
        [DataMember]
        public string ComponentMakerName { get; set; }
        [DataMember]
        public string ComponentModelType { get; set; }
        [DataMember]
        public string PartTypeId { get; set; }
    }
}
