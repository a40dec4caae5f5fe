/*
 * One spare found by a move search, with its component, drawing position, certificate, critical
 * and dangerous-goods flags, location and stock figures. Its new, reconditioned and used counts
 * match the fields of MoveSpareListRequest.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class MoveSpareSearchResponse
    {
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public bool? IsCertificateRequired { get; set; }
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public bool? IsDangerousGoods { get; set; }
        [DataMember]
        public string LocationId { get; set; }
        [DataMember]
        public string MakerReference { get; set; }
        [DataMember]
        public int MappedComponentCount { get; set; }
        [DataMember]
        public string MeasurementUnitId { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public string VivName { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        /// <summary>
        /// LocationStock and VesselStock are plain int here, while LocationPartDetail carries the
        /// same names as long?, so copying between them needs a cast and a null check.
        /// </summary>
        [DataMember]
        public int LocationStock { get; set; }
        [DataMember]
        public int VesselStock { get; set; }
        [DataMember]
        public string LocationName { get; set; }
        /// <summary>
        /// Nothing here ties the three counts to LocationStock; they are separate values.
        /// </summary>
        [DataMember]
        public int NewStockCount { get; set; }
        [DataMember]
        public int ReconditionedStockCount { get; set; }
        [DataMember]
        public int UsedStockCount { get; set; }
    }
}
