/*
 * Describes one voyage for a vessel: code, description, start and end dates with their own UTC
 * differences, head counts, start and end port details, and editable and deleted flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class Voyage
    {
        [DataMember]
        public bool? IsVoyageEditable { get; set; }
        /// <summary>
        /// Crew, Pax and Supernumeraries are nullable decimals, not integers.
        /// </summary>
        [DataMember]
        public decimal? Crew { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public decimal? Pax { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public decimal? Supernumeraries { get; set; }
        /// <summary>
        /// Each date has its own nullable decimal UTC difference, so StartDate and EndDate carry no
        /// offset themselves, and a decimal allows fractional offsets.
        /// </summary>
        [DataMember]
        public decimal? UtcDiffForEndDate { get; set; }
        [DataMember]
        public decimal? UtcDiffForStartDate { get; set; }
        /// <summary>
        /// Port carries the start port's name and country id, and Port1 carries the end port's.
        /// StartPort is a separate plain string beside them.
        /// </summary>
        [DataMember]
        public VoyageTypes.Port Port { get; set; }
        [DataMember]
        public VoyageTypes.Port1 Port1 { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string StartPort { get; set; }
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
