/*
 * Gathers optional string criteria for vessel inventory parts, covering component, maker
 * reference, order, drawing position and plate sheet, with paging, as one serializable request.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSOrders
{
    [DataContract]
    public class VesselInventoryRequest
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselInventoryId { get; set; }
        [DataMember]
        public string COYId { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public int PageSize { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        /// <summary>
        /// A payload omitting PurchaseBasketIds leaves null, not an empty list, so both cases can
        /// reach the reader.
        /// </summary>
        [DataMember]
        public List<string> PurchaseBasketIds { get; set; }
        /// <summary>
        /// Plain bool, so it is false whenever the payload omits it.
        /// </summary>
        [DataMember]
        public bool SearchByMultipleComponent { get; set; }
        [DataMember]
        public string SyaId { get; set; }
        /// <summary>
        /// Nullable, unlike PageNumber and PageSize, which fall back to 0 when omitted.
        /// </summary>
        [DataMember]
        public int? RequestedQty { get; set; }
    }
}
