/*
 * Describes a line-up as a whole. It covers vessel and voyage, port and airport, agent and owner,
 * travel cluster, arrival and departure dates, notes, memo and attachment counts, and active and
 * cancelled flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class LineupDetail
    {
        [DataMember]
        public string AgentId { get; set; }
        [DataMember]
        public string AgentName { get; set; }
        [DataMember]
        public string AirportId { get; set; }
        [DataMember]
        public DateTime? ArrivalDate { get; set; }
        [DataMember]
        public DateTime? DepartureDate { get; set; }
        [DataMember]
        public string ItineraryComment { get; set; }
        /// <summary>
        /// The last memo arrives as three fields: note, author and time. LastLineupMemoUpdatedOn is
        /// null when no time is held.
        /// </summary>
        [DataMember]
        public string LastLineupMemoNote { get; set; }
        [DataMember]
        public string LastLineupMemoUpdatedBy { get; set; }
        [DataMember]
        public DateTime? LastLineupMemoUpdatedOn { get; set; }
        /// <summary>
        /// LineupActive and LineupCancelled are separate non-nullable bools, both false by default,
        /// so a record can carry any combination of the two.
        /// </summary>
        [DataMember]
        public bool LineupActive { get; set; }
        [DataMember]
        public bool LineupCancelled { get; set; }
        [DataMember]
        public string LineupId { get; set; }
        /// <summary>
        /// Memo and attachment counts are nullable ints, so null stays distinct from zero.
        /// </summary>
        [DataMember]
        public int? LineupMemoCount { get; set; }
        [DataMember]
        public string LineupName { get; set; }
        [DataMember]
        public string LineupNotes { get; set; }
        [DataMember]
        public int? NoOfAttachment { get; set; }
        [DataMember]
        public string OwnerId { get; set; }
        [DataMember]
        public string OwnerName { get; set; }
        [DataMember]
        public string PortCountryCode { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string PositionId { get; set; }
        [DataMember]
        public string TravelClusterId { get; set; }
        [DataMember]
        public string TravelClusterName { get; set; }
        [DataMember]
        public string VesselGenType { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VoyageNumber { get; set; }
    }
}
