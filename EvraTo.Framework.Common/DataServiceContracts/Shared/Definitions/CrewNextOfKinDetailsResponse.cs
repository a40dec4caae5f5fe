/*
 * Describes one next-of-kin record of a crew member: names, birth data, contact details, address,
 * relationship and flags. Several related items come both as an id and as a nested object, such as
 * AddId with AddressMaster and RelId with CrewRelationshipType; nothing here keeps each pair in
 * step. Some flags are plain bool and default to false, while others are nullable and can stay
 * unknown.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Definitions
{
    [DataContract]
    public class CrewNextOfKinDetailsResponse
    {
        [DataMember]
        public AddressMaster AddressMaster { get; set; }
        /// <summary>
        /// Contact details come as a list, so one record can carry several.
        /// </summary>
        [DataMember]
        public List<NextOfKinContactDetails> CrewContactDetails { get; set; }
        [DataMember]
        public string NokMiddlenames { get; set; }
        [DataMember]
        public string NokName { get; set; }
        [DataMember]
        public string NokSurname { get; set; }
        [DataMember]
        public string CrwIdRelated { get; set; }
        [DataMember]
        public bool NokCancelled { get; set; }
        [DataMember]
        public string AddId { get; set; }
        [DataMember]
        public string CrrSupernCrwid { get; set; }
        [DataMember]
        public string NatId { get; set; }
        [DataMember]
        public bool? NokBeneficiary { get; set; }
        [DataMember]
        public string NokCityBirth { get; set; }
        [DataMember]
        public string NokComment { get; set; }
        /// <summary>
        /// NokCompensationPercent is a nullable decimal; no range is enforced here.
        /// </summary>
        [DataMember]
        public decimal? NokCompensationPercent { get; set; }
        [DataMember]
        public bool? NokDependant { get; set; }
        [DataMember]
        public DateTime? NokDob { get; set; }
        [DataMember]
        public string NokGender { get; set; }
        [DataMember]
        public string NokId { get; set; }
        [DataMember]
        public string NokPhoneCode { get; set; }
        [DataMember]
        public bool NokPrimary { get; set; }
        [DataMember]
        public string RelId { get; set; }
        [DataMember]
        public CrewRelationTypeDetails CrewRelationshipType { get; set; }
        /// <summary>
        /// NoOfAttachments is a plain int, so it reads 0 when not sent.
        /// </summary>
        [DataMember]
        public int NoOfAttachments { get; set; }
        [DataMember]
        public bool? NokEnglishSpeaker { get; set; }
        [DataMember]
        public bool? NokPreferredContact { get; set; }
        [DataMember]
        public string NokSourceAppId { get; set; }
    }
}
