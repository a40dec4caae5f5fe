/*
 * Holds a maker's full contact record: names, address parts, country, IMONumber, an optional
 * expiry date, an active flag, a preferred communication and each contact channel.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.MakerMaintainer
{
    [DataContract]
    public class MakerInformation
    {
        [DataMember]
        public string MakerId { get; set; }
        [DataMember]
        public string MakerName { get; set; }
        [DataMember]
        public string FormalTitle { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string Town { get; set; }
        [DataMember]
        public string PostalCode { get; set; }
        [DataMember]
        public string State { get; set; }
        /// <summary>
        /// CountryId and CountryName travel together but are not checked against each other.
        /// </summary>
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        [DataMember]
        public string IMONumber { get; set; }
        /// <summary>
        /// ExpiryDate is nullable, so a maker may have none, and the class does not compare it with
        /// any date.
        /// </summary>
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        /// <summary>
        /// PreferredCommunication is free text, and nothing here ties it to which of Email,
        /// Telephone, Mobile or Fax is filled.
        /// </summary>
        [DataMember]
        public string PreferredCommunication { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string Telephone { get; set; }
        [DataMember]
        public string Mobile { get; set; }
        [DataMember]
        public string Note { get; set; }
        [DataMember]
        public string Fax { get; set; }
        [DataMember]
        public string Website { get; set; }
    }
}
