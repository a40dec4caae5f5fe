/*
 * Carries an inventory item's identifiers, reference numbers and list of stock locations in a
 * request, with flags that shape how the request is handled.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class InventoryDetailRequest
    {
        [DataMember]
        public string VesId { get; set; }
        /// <summary>
        /// Here StockDetails is a list of VesselInventoryLocation, while in InventoryDetail the
        /// same name holds InventoryStockDetails items.
        /// </summary>
        [DataMember]
        public List<VesselInventoryLocation> StockDetails { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        /// <summary>
        /// ShowZeroStockInventory, FromAddPartToLocation and IsCritical are plain bools and default
        /// to false when they are not sent.
        /// </summary>
        [DataMember]
        public bool ShowZeroStockInventory { get; set; }
        [DataMember]
        public string ParentPtrId { get; set; }
        [DataMember]
        public string PltId { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public bool FromAddPartToLocation { get; set; }
        [DataMember]
        public string MakersReference { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
    }
}
