/*
 * Describes one part as a serializable contract. It holds the ids for the inventory equipment,
 * category, type and system area, their display names, and the maker, plate sheet, drawing
 * position and unit. Every value is a string except the two lock flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class PTOMPartDetails
    {
        [DataMember]
        public string TOMVesInventoryEquipmentId { get; set; }
        [DataMember]
        public string TimId { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string TypeId { get; set; }
        [DataMember]
        public string VaiId { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string CategoryName { get; set; }
        [DataMember]
        public string TypeName { get; set; }
        [DataMember]
        public string SystemAreaName { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string Unit { get; set; }
        /// <summary>
        /// IsCategoryLocked and IsTypeLocked are plain bools that are false when omitted. They are
        /// only carried; the contract does not stop CategoryId or TypeId from being changed when a
        /// flag is true.
        /// </summary>
        [DataMember]
        public bool IsCategoryLocked { get; set; }
        [DataMember]
        public bool IsTypeLocked { get; set; }
        [DataMember]
        public string Maker { get; set; }
    }
}
