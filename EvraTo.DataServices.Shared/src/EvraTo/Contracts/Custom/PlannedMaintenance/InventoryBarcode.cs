/*
 * A barcode record for an inventory item on a vessel: PibId, barcode text, remarks, creator and
 * creation time, a vessel id, and deleted and system-generated flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class InventoryBarcode
    {
        [DataMember]
        public string PibId { get; set; }
        [DataMember]
        public string BarcodeText { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        /// <summary>
        /// Non-nullable; an unset value serializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime CreatedOn { get; set; }
        [DataMember]
        public bool IsSystemGenerated { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
