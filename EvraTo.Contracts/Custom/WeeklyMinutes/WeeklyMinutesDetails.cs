/*
 * Weekly minutes record for one vessel and week: identifiers, an optional WeeklyMinutesStatus and
 * four free-text sections.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.WeeklyMinutes
{
    [DataContract]
    public class WeeklyMinutesDetails
    {
        [DataMember]
        public DateTime WeekDate { get; set; }
        [DataMember]
        public string VesId { get; set; }
        /// <summary>
        /// Nullable, unlike WeekDate, so a record can travel without a status. An unset WeekDate
        /// arrives as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public WeeklyMinutesStatus? Status { get; set; }
        [DataMember]
        public string WmnId { get; set; }
        [DataMember]
        public string Operational { get; set; }
        [DataMember]
        public string Technical { get; set; }
        [DataMember]
        public string Inspections { get; set; }
        [DataMember]
        public string OfficeComments { get; set; }
    }
}
