/*
 * Carries one landing-form item across a data contract boundary: item and component identifiers,
 * quantities, receiving port and order data, status and receive status, and a nested list of
 * LandingFormItemLocationDetail rows for per-location stock. Every property is a [DataMember] with
 * no Name or Order, so each one is serialized under its exact property name and in the
 * serializer's default alphabetical order. The type holds no logic. Nothing here checks that the
 * quantities agree with each other, or that the ids refer to anything.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.LandingForm
{
    /// <summary>
    /// Without an explicit Name or Namespace, the contract name is the class name and the contract
    /// namespace comes from the CLR namespace, so renaming or moving the class changes what peers
    /// must match.
    /// </summary>
    [DataContract]
    public class LandingFormItemDetail
    {
        [DataMember]
        public string SourceDescription { get; set; }
        [DataMember]
        public string MlaIdSource { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string ItemName { get; set; }
        [DataMember]
        public string ItemType { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string SsnId { get; set; }
        [DataMember]
        public string PilId { get; set; }
        /// <summary>
        /// A plain bool: when the member is missing from a payload it deserializes as false, so
        /// "not dangerous" and "not sent" look the same.
        /// </summary>
        [DataMember]
        public bool IsDangerousGoods { get; set; }
        /// <summary>
        /// Nullable, so an absent quantity stays null instead of reading as 0. Code that adds
        /// quantities must choose how to count null; for example, items with 5 and null total 5
        /// only if null is taken as zero.
        /// </summary>
        [DataMember]
        public int? LandingQuantity { get; set; }
        [DataMember]
        public string ConditionId { get; set; }
        [DataMember]
        public string LocationId { get; set; }
        [DataMember]
        public int? AvailableStock { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string Condition { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
        [DataMember]
        public string LandingReason { get; set; }
        [DataMember]
        public string MlaIdLandingReason { get; set; }
        [DataMember]
        public int? PackageNumber { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string LfiId { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string MeasurementUnit { get; set; }
        /// <summary>
        /// A nullable bool gives three states, true, false or null when nothing was chosen, unlike
        /// the plain bool flags in this class.
        /// </summary>
        [DataMember]
        public bool? ReturnBackToVessel { get; set; }
        [DataMember]
        public string OrderLineId { get; set; }
        [DataMember]
        public string ComponentMaker { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string ReceivingAgentCmpId { get; set; }
        [DataMember]
        public string ReceivingAgentCompanyName { get; set; }
        [DataMember]
        public string ReceivingCountryName { get; set; }
        [DataMember]
        public DateTime? ReceivingDateOfArrival { get; set; }
        [DataMember]
        public string ReceivingPortId { get; set; }
        [DataMember]
        public string ReceivingPortName { get; set; }
        [DataMember]
        public string ReceivingPortStatus { get; set; }
        [DataMember]
        public string ReceivingPosId { get; set; }
        /// <summary>
        /// Volume and Weight are nullable decimals, and the type carries no unit for either of
        /// them.
        /// </summary>
        [DataMember]
        public decimal? Volume { get; set; }
        [DataMember]
        public decimal? Weight { get; set; }
        [DataMember]
        public string ComponentClassCode { get; set; }
        [DataMember]
        public string ComponentModel { get; set; }
        [DataMember]
        public string ComponentPosition { get; set; }
        [DataMember]
        public DateTime? ComponentWarrantyDate { get; set; }
        [DataMember]
        public bool IsComponentActive { get; set; }
        [DataMember]
        public string LandingFormId { get; set; }
        [DataMember]
        public string LfdId { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public DateTime? ReceivingEtaDate { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        /// <summary>
        /// Serialized under this exact spelling, as every member here is, so changing the property
        /// name changes the element name that peers send and read.
        /// </summary>
        [DataMember]
        public string StausDescription { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string LandingBasketSourceId { get; set; }
        [DataMember]
        public string MlaIdLandingBasketReason { get; set; }
        [DataMember]
        public string MlaIdLandingBasketSource { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public DateTime? ReceivedDate { get; set; }
        [DataMember]
        public int? ReceivedQuantity { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string AdjustmentRemark { get; set; }
        [DataMember]
        public string LandingFormReferenceNumber { get; set; }
        [DataMember]
        public string MlaIdAdjustmentReason { get; set; }
        /// <summary>
        /// Nullable, so a row sent without an identifier deserializes as null rather than as a Guid
        /// value.
        /// </summary>
        [DataMember]
        public Guid? RowIdentifier { get; set; }
        [DataMember]
        public int? ScrappedQuantity { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
        /// <summary>
        /// The class has no initializer, and the data contract serializer does not run
        /// constructors, so a payload without this member leaves the list null rather than empty;
        /// callers must check for null before they iterate.
        /// </summary>
        [DataMember]
        public List<LandingFormItemLocationDetail> LocationDetail { get; set; }
        [DataMember]
        public DateTime? ReceivedOn { get; set; }
        [DataMember]
        public string ReceiveStatusId { get; set; }
        [DataMember]
        public string ReceiveStatusShortCode { get; set; }
        [DataMember]
        public string ReceiveStatus { get; set; }
        /// <summary>
        /// Kept separately from LfiId above; the type does not relate the two values.
        /// </summary>
        [DataMember]
        public string LfiIdInward { get; set; }
        /// <summary>
        /// DamagedQuantity, OrderReceivedQuantity and RemainingQuantity are independent nullable
        /// counts. The class does not compute RemainingQuantity from the others, so it holds only
        /// what its producer set.
        /// </summary>
        [DataMember]
        public int? DamagedQuantity { get; set; }
        [DataMember]
        public bool IsIncorrectItem { get; set; }
        [DataMember]
        public int? OrderReceivedQuantity { get; set; }
        [DataMember]
        public int? RemainingQuantity { get; set; }
        [DataMember]
        public bool IsReplacementComponent { get; set; }
        [DataMember]
        public string ReplacementRemarks { get; set; }
        [DataMember]
        public bool IsLinkedWithRWD { get; set; }
        /// <summary>
        /// EventCodes, EventDates and Events are plain strings. This type neither splits nor pairs
        /// them, so any format inside them comes from whatever fills them.
        /// </summary>
        [DataMember]
        public string EventCodes { get; set; }
        [DataMember]
        public string EventDates { get; set; }
        [DataMember]
        public string Events { get; set; }
    }
}
