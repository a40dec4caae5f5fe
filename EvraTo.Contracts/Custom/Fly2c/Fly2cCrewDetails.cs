/*
 * One crew member's travel data for the Fly2c contract. It holds names, birth date, gender,
 * nationality, travel document and home airport, plus email and travel, arrival and departure
 * dates. Several values come as a code with a matching Desc member, and countries also have Iso2
 * members, so the same country can be sent in more than one form.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Fly2c
{
    [DataContract]
    public class Fly2cCrewDetails
    {
        [DataMember]
        public string TriId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        /// <summary>
        /// Birth, document expiry, travel, arrival and departure dates are nullable and stay null
        /// when unknown. The boolean flags, by contrast, default to false.
        /// </summary>
        [DataMember]
        public DateTime? DOB { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string NationalityDesc { get; set; }
        [DataMember]
        public string Gender { get; set; }
        [DataMember]
        public string GenderDesc { get; set; }
        [DataMember]
        public string DocCountry { get; set; }
        [DataMember]
        public string DocNumber { get; set; }
        [DataMember]
        public DateTime? DocExpiry { get; set; }
        [DataMember]
        public string HomeAirport { get; set; }
        [DataMember]
        public string HomeAirportDesc { get; set; }
        [DataMember]
        public string CrewEmailId { get; set; }
        [DataMember]
        public string DocCountryDesc { get; set; }
        [DataMember]
        public DateTime? TravelDate { get; set; }
        [DataMember]
        public string NationalityIso2 { get; set; }
        [DataMember]
        public string DocCountryIso2 { get; set; }
        /// <summary>
        /// IsOnsigner and IsOnsignerCrew are two separate flags. Each is set on its own, and
        /// neither is derived from the other here.
        /// </summary>
        [DataMember]
        public bool IsOnsigner { get; set; }
        [DataMember]
        public DateTime? ArrivalDate { get; set; }
        [DataMember]
        public DateTime? DepartureDate { get; set; }
        [DataMember]
        public bool IsOnsignerCrew { get; set; }
    }
}
