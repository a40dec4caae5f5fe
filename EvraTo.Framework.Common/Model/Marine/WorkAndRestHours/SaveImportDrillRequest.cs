/*
 * Submits one imported drill for a vessel: title and reference, date range and completion date,
 * the crew in CrewList, and per-hour entries in HourOfDayList with an optional TotalHours.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkAndRestHours
{
    [DataContract]
    public class SaveImportDrillRequest
    {
        [DataMember]
        public bool ConsiderPreviousDay { get; set; }
        [DataMember]
        public List<ImportDrillCrewRequest> CrewList { get; set; }
        [DataMember]
        public DateTime? DrillCompletedDate { get; set; }
        /// <summary>
        /// DrillRefNo is a string here but int? in the drill responses, so the two need conversion.
        /// </summary>
        [DataMember]
        public string DrillRefNo { get; set; }
        [DataMember]
        public string DrillTitle { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public List<DrillHourRequest> HourOfDayList { get; set; }
        [DataMember]
        public string RgmId { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public decimal? TotalHours { get; set; }
        [DataMember]
        public string VdhId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
