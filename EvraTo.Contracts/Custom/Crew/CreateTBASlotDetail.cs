/*
 * Serializable input for one slot on a berth: optional start and end dates, an LOC number with its
 * LOCUnit, a description, and an optional reliever crew and service.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CreateTBASlotDetail
    {
        [DataMember]
        public DateTime? SlotStartDate { get; set; }
        [DataMember]
        public DateTime? SlotEndDate { get; set; }
        /// <summary>
        /// Read together with LOCUnit. Both may be absent.
        /// </summary>
        [DataMember]
        public int? LOC { get; set; }
        [DataMember]
        public string BerthId { get; set; }
        [DataMember]
        public string SlotId { get; set; }
        [DataMember]
        public string SlotDescription { get; set; }
        [DataMember]
        public string LOCUnit { get; set; }
        [DataMember]
        public string RelieverCrewId { get; set; }
        [DataMember]
        public string RelieverServiceId { get; set; }
    }
}
