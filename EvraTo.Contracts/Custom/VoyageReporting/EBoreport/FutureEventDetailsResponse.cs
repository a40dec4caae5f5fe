/*
 * Describes one upcoming voyage event: its activity and event date ranges, voyage and charter ids,
 * position, speed, distance and time sailed, and per-RobTypeId fuel figures in
 * FuelConsumptionList.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting.EBoreport
{
    [DataContract]
    public class FutureEventDetailsResponse
    {
        /// <summary>
        /// Each entry pairs a RobTypeId with an ActualValue. The list is null unless it is filled,
        /// and nothing in this type stops two entries from sharing a RobTypeId.
        /// </summary>
        [DataMember]
        public List<FutureEventFuelConsumptionDetail> FuelConsumptionList { get; set; }
        /// <summary>
        /// ActivityStartDate and ActivityEndDate are carried separately from FromDate and ToDate;
        /// the two date pairs are independent and not checked against each other.
        /// </summary>
        [DataMember]
        public DateTime? ActivityEndDate { get; set; }
        [DataMember]
        public string ActivityName { get; set; }
        [DataMember]
        public DateTime? ActivityStartDate { get; set; }
        [DataMember]
        public string ActivityTypeId { get; set; }
        [DataMember]
        public string ChtId { get; set; }
        [DataMember]
        public string EventName { get; set; }
        [DataMember]
        public string EventViewName { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public bool IsSeaPassage { get; set; }
        [DataMember]
        public string PlaId { get; set; }
        [DataMember]
        public string PlkIdEventVerificationStatus { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public string PpfId { get; set; }
        [DataMember]
        public string PsfId { get; set; }
        [DataMember]
        public string SpaId { get; set; }
        [DataMember]
        public decimal? Speed { get; set; }
        /// <summary>
        /// TimeSailed is text rather than a TimeSpan, so it cannot be added up or compared without
        /// parsing it first.
        /// </summary>
        [DataMember]
        public string TimeSailed { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public decimal? TotalDistance { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VoyId { get; set; }
        [DataMember]
        public string VoyNumber { get; set; }
    }
}
