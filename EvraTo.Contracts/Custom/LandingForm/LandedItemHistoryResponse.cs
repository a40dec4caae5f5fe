/*
 * Gives one row of a vessel's landed item history: the landing form and its number, the item and
 * its catalogue data, type, port, country, date, quantity, reason, comments, user and role, weight
 * and volume, and component details. ItemType here is a string, while LandedItemHistoryRequest
 * filters by a nullable int ItemType, so the two are not the same value type.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.LandingForm
{
    [DataContract]
    public class LandedItemHistoryResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string LandingFormId { get; set; }
        [DataMember]
        public string FormNumber { get; set; }
        [DataMember]
        public string ItemName { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public string MeasurementUnit { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        [DataMember]
        public DateTime? LandedOrReceivedDate { get; set; }
        [DataMember]
        public int? Quantity { get; set; }
        [DataMember]
        public string ReasonForLanding { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string UserRole { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        /// <summary>
        /// ItemWeight and ItemVolume are nullable decimals, so an item with no recorded weight or
        /// volume arrives as null rather than zero.
        /// </summary>
        [DataMember]
        public decimal? ItemWeight { get; set; }
        [DataMember]
        public decimal? ItemVolume { get; set; }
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
        public bool IsComponentActive { get; set; }
        [DataMember]
        public string LandedComponentId { get; set; }
        [DataMember]
        public string ItemType { get; set; }
        /// <summary>
        /// EntityWrappers is typed as one string, so whatever it carries travels as plain text.
        /// </summary>
        [DataMember]
        public string EntityWrappers { get; set; }
    }
}
