/*
 * Serializable record of one vaccination entry for a crew member. It holds provider, type and
 * country ids next to their display descriptions, along with batch and place details, a linked
 * document and created and updated audit fields.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CovidVaccineDetail
    {
        [DataMember]
        public string CrewCovidVaccineId { get; set; }
        [DataMember]
        public int? VaccineProviderId { get; set; }
        [DataMember]
        public int? VaccineTypeId { get; set; }
        [DataMember]
        public DateTime? VaccineDate { get; set; }
        [DataMember]
        public DateTime? VaccineCompletedOn { get; set; }
        /// <summary>
        /// Decimal, so fractional lengths are kept. The unit is not fixed by this contract.
        /// </summary>
        [DataMember]
        public decimal? EstimatedDurationLength { get; set; }
        [DataMember]
        public string CrewDocumentId { get; set; }
        [DataMember]
        public string BatchNumber { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string VaccinePlace { get; set; }
        /// <summary>
        /// Plain bool, so an entry is sent as not cancelled unless it is set.
        /// </summary>
        [DataMember]
        public bool IsCancelled { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        /// <summary>
        /// CreatedOn and UpdatedOn are not nullable, so unset values serialize as
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime CreatedOn { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime UpdatedOn { get; set; }
        /// <summary>
        /// Display strings that go with the ids above. This contract does not keep the two
        /// consistent.
        /// </summary>
        [DataMember]
        public string DocumentName { get; set; }
        [DataMember]
        public string VaccineProvider { get; set; }
        [DataMember]
        public string VaccineType { get; set; }
        [DataMember]
        public string CountryDesc { get; set; }
    }
}
