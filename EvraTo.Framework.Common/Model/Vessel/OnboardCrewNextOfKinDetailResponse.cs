/*
 * Flat row describing one next-of-kin record of an onboard crew member. It holds the Nok fields
 * for the person, the Add address fields, the Ccn, Cct and Cnt fields, the relationship, the
 * nationality description and an attachment count. Value-type members are not nullable: the bools,
 * NoOfAttachments, NokCompensationPercent and NokDob. An absent value among them therefore reads
 * as false, zero or DateTime.MinValue, never as null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Vessel
{
    [DataContract]
    public class OnboardCrewNextOfKinDetailResponse
    {
        [DataMember]
        public string AddAddLine1 { get; set; }
        [DataMember]
        public string AddAddLine2 { get; set; }
        [DataMember]
        public string AddAddLine3 { get; set; }
        [DataMember]
        public string AddPostCode { get; set; }
        [DataMember]
        public string AddTown { get; set; }
        [DataMember]
        public bool CcnActive { get; set; }
        [DataMember]
        public string CcnId { get; set; }
        [DataMember]
        public string CcnNote { get; set; }
        [DataMember]
        public bool CcnPrimary { get; set; }
        [DataMember]
        public string CcnValue { get; set; }
        [DataMember]
        public string CctId { get; set; }
        [DataMember]
        public string CntDesc { get; set; }
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public string CntTelexPrefix { get; set; }
        [DataMember]
        public string NatDescription { get; set; }
        [DataMember]
        public int NoOfAttachments { get; set; }
        [DataMember]
        public bool NokBeneficiary { get; set; }
        [DataMember]
        public string NokCityBirth { get; set; }
        /// <summary>
        /// A plain decimal, not nullable, so zero also stands for a percentage that was never set.
        /// </summary>
        [DataMember]
        public decimal NokCompensationPercent { get; set; }
        [DataMember]
        public bool NokDependant { get; set; }
        /// <summary>
        /// A non-nullable DateTime: an unknown birth date cannot be null and arrives as
        /// DateTime.MinValue. Null checks therefore cannot tell it from a real date.
        /// </summary>
        [DataMember]
        public DateTime NokDob { get; set; }
        [DataMember]
        public string NokGender { get; set; }
        [DataMember]
        public string NokId { get; set; }
        [DataMember]
        public string NokMiddlenames { get; set; }
        [DataMember]
        public string NokName { get; set; }
        [DataMember]
        public string NokPhoneCode { get; set; }
        [DataMember]
        public bool NokPrimary { get; set; }
        [DataMember]
        public string NokSurname { get; set; }
        [DataMember]
        public string RelId { get; set; }
        [DataMember]
        public string RelationDiscription { get; set; }
    }
}
