/*
 * Describes one landed inventory item: when and where it was landed, its form, condition and
 * location, maker and gas type, part and component, volume and the reason for landing, along with
 * a row number and a total record count.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class LandedInventoryItemForODSResponse
    {
        /// <summary>
        /// This date is nullable, so an item without a landing date carries null.
        /// </summary>
        [DataMember]
        public DateTime? LandingDate { get; set; }
        [DataMember]
        public string LfdId { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string SsnId { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        [DataMember]
        public string FormNumber { get; set; }
        [DataMember]
        public string LfiId { get; set; }
        [DataMember]
        public string Condition { get; set; }
        [DataMember]
        public string ConditionId { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public string LocationId { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string ManufacturerName { get; set; }
        [DataMember]
        public string OdsGasType { get; set; }
        [DataMember]
        public string OdsGasTypeId { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string PilId { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VivId { get; set; }
        /// <summary>
        /// Volume is nullable, so a missing value stays null instead of 0.
        /// </summary>
        [DataMember]
        public decimal? Volume { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public string ReasonForLanding { get; set; }
        /// <summary>
        /// RowNumber and TotalRecords are plain ints that default to 0; TotalRecords is carried on
        /// each item rather than on a wrapper.
        /// </summary>
        [DataMember]
        public int RowNumber { get; set; }
        [DataMember]
        public string EnzId { get; set; }
        [DataMember]
        public int TotalRecords { get; set; }
        /// <summary>
        /// UniqueIdentifier and UinqueIdentifier are two separate members with separate wire names,
        /// so a value written to one is not seen by a reader of the other.
        /// </summary>
        [DataMember]
        public string UniqueIdentifier { get; set; }
        /// <summary>
        /// Both of these flags default to false when not set.
        /// </summary>
        [DataMember]
        public bool IsValidateSerialNumber { get; set; }
        [DataMember]
        public bool IsLocationConditionVisible { get; set; }
        [DataMember]
        public string UinqueIdentifier { get; set; }
    }
}
