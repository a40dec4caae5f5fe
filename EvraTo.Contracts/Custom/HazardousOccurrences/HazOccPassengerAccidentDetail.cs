/*
 * Data contract for one person's details in a passenger accident record. It holds identity,
 * passport, cabin and booking data, the embark and disembark ports with their dates, and one
 * companion's contact details, tied to a vessel, an ImrId and a ParentReportId. Every member is a
 * string or a nullable DateTime, so any member can be null after deserialization when the sender
 * leaves it out. Nothing in the class validates or cross-links the values.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class HazOccPassengerAccidentDetail
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public string MedicalManagerId { get; set; }
        [DataMember]
        public string IdpId { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        /// <summary>
        /// Nullable, so an unknown date of birth stays null instead of becoming DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? DateOfBirth { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string Gender { get; set; }
        [DataMember]
        public string PassportNumber { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string CabinNumber { get; set; }
        [DataMember]
        public string Occupation { get; set; }
        [DataMember]
        public string MaritalStatus { get; set; }
        [DataMember]
        public string TelephoneNumber { get; set; }
        [DataMember]
        public string BookingNumber { get; set; }
        /// <summary>
        /// The embark port is given three ways (id, name and country code), and none is derived
        /// from another here, so senders must keep them consistent.
        /// </summary>
        [DataMember]
        public string EmbarkedInPortId { get; set; }
        [DataMember]
        public string EmbarkedInPortName { get; set; }
        [DataMember]
        public string EmbarkedInCountryCode { get; set; }
        [DataMember]
        public DateTime? EmbarkedDate { get; set; }
        [DataMember]
        public string DisembarkedAtPortId { get; set; }
        /// <summary>
        /// Named DisembarkedInPortName while its siblings use DisembarkedAt. The property name is
        /// the serialized member name, so renaming it changes the wire format.
        /// </summary>
        [DataMember]
        public string DisembarkedInPortName { get; set; }
        [DataMember]
        public string DisembarkedAtCountryCode { get; set; }
        [DataMember]
        public DateTime? DisembarkedDate { get; set; }
        [DataMember]
        public string TravelAgent { get; set; }
        /// <summary>
        /// The companion fields describe a single companion; with no list here, a second companion
        /// cannot be carried.
        /// </summary>
        [DataMember]
        public string CompanionFirstName { get; set; }
        [DataMember]
        public string CompanionLastName { get; set; }
        [DataMember]
        public string Relationship { get; set; }
        [DataMember]
        public string CompanionNationality { get; set; }
        [DataMember]
        public string CompanionTelephoneNumber { get; set; }
        [DataMember]
        public string CompanionAddress { get; set; }
        [DataMember]
        public string ParentReportId { get; set; }
    }
}
