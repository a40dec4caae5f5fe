/*
 * Describes one expected receive item for a vessel. It holds the item and its catalogue data, the
 * landing form and reason, the landing, received and remaining quantities, component details, and
 * the receiving agent, port, ETA and arrival date. Its nine Receiving members match
 * LandingFormDetail's by name and type. Its component members match those of
 * LandedItemHistoryResponse and LandingBasketItemResponse.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.LandingForm
{
    [DataContract]
    public class ExpectedReceiveItemResponse
    {
        [DataMember]
        public string DrawingPosition { get; set; }
        /// <summary>
        /// IsDangerousGoods ends in s here, while LandingBasketItemResponse and
        /// LandingBasketResponse use IsDangerousGood. Each spelling is its own wire name, so values
        /// do not map across by name.
        /// </summary>
        [DataMember]
        public bool IsDangerousGoods { get; set; }
        [DataMember]
        public string ItemName { get; set; }
        [DataMember]
        public string LandingFormId { get; set; }
        [DataMember]
        public string LandingFormReferenceNumber { get; set; }
        [DataMember]
        public int? LandingQuantity { get; set; }
        [DataMember]
        public string LandingReason { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string MeasurementUnit { get; set; }
        [DataMember]
        public string MlaIdLandingReason { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        /// <summary>
        /// LandingQuantity, ReceivedQuantity and RemainingQuantity are all nullable and set
        /// independently; none is derived here from the others.
        /// </summary>
        [DataMember]
        public int? ReceivedQuantity { get; set; }
        [DataMember]
        public int? RemainingQuantity { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public string ItemType { get; set; }
        [DataMember]
        public string ComponentPosition { get; set; }
        [DataMember]
        public string ComponentMaker { get; set; }
        [DataMember]
        public string ComponentModel { get; set; }
        [DataMember]
        public DateTime? ComponentWarrantyDate { get; set; }
        [DataMember]
        public string ComponentClassCode { get; set; }
        [DataMember]
        public string ReceivingAgentCmpId { get; set; }
        [DataMember]
        public string ReceivingAgentCompanyName { get; set; }
        [DataMember]
        public DateTime? ReceivingEtaDate { get; set; }
        [DataMember]
        public string ReceivingPosId { get; set; }
        [DataMember]
        public string ReceivingPortId { get; set; }
        [DataMember]
        public string ReceivingPortName { get; set; }
        [DataMember]
        public string ReceivingCountryName { get; set; }
        [DataMember]
        public string ReceivingPortStatus { get; set; }
        [DataMember]
        public DateTime? ReceivingDateOfArrival { get; set; }
        [DataMember]
        public bool IsComponentActive { get; set; }
    }
}
