/*
 * Input for a part search: vessel, component, job and part filters, drawing position, maker
 * reference and plate sheet text, location, serial number and barcode. It also carries paging
 * through PageNumber and PageSize, and a Source taken from the SpareSource enum.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class SearchPartRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        /// <summary>
        /// IsStoreConsumables, LinkSpareToComponent and IsFullTextSearch are plain bool, so each
        /// reads as false when omitted.
        /// </summary>
        [DataMember]
        public bool IsStoreConsumables { get; set; }
        [DataMember]
        public bool LinkSpareToComponent { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string SourceTypeId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string TopSystemAreaId { get; set; }
        [DataMember]
        public string VesselInventoryId { get; set; }
        [DataMember]
        public bool IsFullTextSearch { get; set; }
        [DataMember]
        public string LocationId { get; set; }
        [DataMember]
        public string MlaIdPartType { get; set; }
        /// <summary>
        /// PageNumber and PageSize are non-nullable int, so a request that leaves them out arrives
        /// with both set to 0.
        /// </summary>
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public int PageSize { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
        /// <summary>
        /// Source is an enum value, so an omitted Source takes the enum's zero value.
        /// </summary>
        [DataMember]
        public SpareSource Source { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string PartId { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public string BarcodeText { get; set; }
    }
}
