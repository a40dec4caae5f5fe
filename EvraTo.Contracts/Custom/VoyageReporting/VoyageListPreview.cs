/*
 * Row shape for a voyage list: vessel and port identity, optional start and end dates, charterer
 * and voyage codes, flags and a VoyageStatus value, each opted into serialization through
 * DataMember.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class VoyageListPreview
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VoyageId { get; set; }
        [DataMember]
        public string StartPortName { get; set; }
        [DataMember]
        public string EndPortName { get; set; }
        /// <summary>
        /// Both dates are nullable, so a row without an end date serializes EndDate as nil instead
        /// of DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string StartPortCountryCode { get; set; }
        [DataMember]
        public string EndPortCountryCode { get; set; }
        [DataMember]
        public bool IsLastActivityPortEvent { get; set; }
        [DataMember]
        public string VesselTypeDescription { get; set; }
        /// <summary>
        /// Non-nullable, so an unset Status takes the enum's default, its underlying value 0,
        /// rather than null.
        /// </summary>
        [DataMember]
        public VoyageStatus Status { get; set; }
        [DataMember]
        public bool IsLeisureVessel { get; set; }
        [DataMember]
        public string Charterer { get; set; }
        [DataMember]
        public string VoyageNumber { get; set; }
        [DataMember]
        public string ChartererId { get; set; }
        [DataMember]
        public string VoyageCode { get; set; }
    }
}
