/*
 * Describes a spare part row: drawing position, maker reference, inventory name, plate sheet,
 * owning component, remaining-on-board count and deletion details. Unlike RetrieveComponentDetail
 * and RetrieveJobDetail, DeletedOn here is nullable, so a spare with no deletion date can send
 * null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RetrieveSpareDetail
    {
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string VesselInventoryName { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string DeletedBy { get; set; }
        [DataMember]
        public DateTime? DeletedOn { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public string VivId { get; set; }
        /// <summary>
        /// RemainingOnBoard is int?, so a null count can be told apart from a count of 0.
        /// </summary>
        [DataMember]
        public int? RemainingOnBoard { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
    }
}
