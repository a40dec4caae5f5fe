/*
 * Describes a regime on a vessel as a data contract, with a required start date and an optional
 * end date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.WorkAndRest
{
    [DataContract]
    public class RegimeDetail
    {
        [DataMember]
        public string RegimeName { get; set; }
        [DataMember]
        public string RegimeId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool? IsRegimeExtended { get; set; }
        /// <summary>
        /// RegimeEndDate is nullable, while RegimeStartDate below is non-nullable and reads
        /// DateTime.MinValue when unset.
        /// </summary>
        [DataMember]
        public DateTime? RegimeEndDate { get; set; }
        [DataMember]
        public DateTime RegimeStartDate { get; set; }
        [DataMember]
        public string RegimeDescription { get; set; }
        [DataMember]
        public string Comment { get; set; }
    }
}
