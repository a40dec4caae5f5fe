/*
 * Holds one section of a clean-ballast event: port and berth, start and end dates, and start and
 * end positions, with each coordinate split into degrees, minutes and a direction string. Both
 * dedicated-clean-ballast detail types use this shape for all their sections, so a change here
 * reaches all of them.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class CleanBallastTankDetail
    {
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string PortId { get; set; }
        /// <summary>
        /// Each coordinate is two nullable decimals plus a direction string, for example degrees 12
        /// and minutes 30.5 with its direction; nothing in this class checks the ranges or that all
        /// three parts are present.
        /// </summary>
        [DataMember]
        public string EndLongDirection { get; set; }
        [DataMember]
        public decimal? EndLongitudeMin { get; set; }
        [DataMember]
        public decimal? EndLongitudeDeg { get; set; }
        [DataMember]
        public string StartLongDirection { get; set; }
        [DataMember]
        public decimal? StartLongitudeMin { get; set; }
        [DataMember]
        public decimal? StartLongitudeDeg { get; set; }
        [DataMember]
        public string EndLatDirection { get; set; }
        [DataMember]
        public decimal? EndLatitudeMin { get; set; }
        [DataMember]
        public decimal? EndLatitudeDeg { get; set; }
        [DataMember]
        public string StartLatDirection { get; set; }
        [DataMember]
        public decimal? StartLatitudeMin { get; set; }
        [DataMember]
        public decimal? StartLatitudeDeg { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        /// <summary>
        /// Source type and source ids are plain strings with no link enforced here.
        /// </summary>
        [DataMember]
        public string SourceTypeId { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string EidId { get; set; }
        [DataMember]
        public string BerthName { get; set; }
        /// <summary>
        /// Non-nullable, so an unset section still serializes the enum's zero member.
        /// </summary>
        [DataMember]
        public DischargeMethod DischargeMethod { get; set; }
        [DataMember]
        public bool IsAttributeChecked { get; set; }
        [DataMember]
        public string PortIdentifier { get; set; }
    }
}
