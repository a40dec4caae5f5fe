/*
 * Personal details of a third party in an accident record, linked by ImrId, IdaId and
 * ParentReportId. It covers name, birth date, nationality, passport, address, book number and
 * injury detail.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class HazOccThirdPartyAccidentDetail
    {
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public string IdaId { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        /// <summary>
        /// Nullable, so an unknown birth date stays null.
        /// </summary>
        [DataMember]
        public DateTime? DateOfBirth { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string PassportNumber { get; set; }
        [DataMember]
        public string Address { get; set; }
        /// <summary>
        /// Called BookNumber here while the passenger contract uses BookingNumber; serialized names
        /// follow the property names.
        /// </summary>
        [DataMember]
        public string BookNumber { get; set; }
        [DataMember]
        public string InjuryDetail { get; set; }
        [DataMember]
        public string ParentReportId { get; set; }
    }
}
