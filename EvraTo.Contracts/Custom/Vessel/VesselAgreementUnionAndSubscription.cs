/*
 * Holds one vessel agreement: number, type description, start and end dates, a deletion flag and
 * three ids.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class VesselAgreementUnionAndSubscription
    {
        /// <summary>
        /// Start and end are nullable independently. IsDeleted below is a plain bool that reads
        /// false when omitted.
        /// </summary>
        [DataMember]
        public DateTime? AgreementEndDate { get; set; }
        [DataMember]
        public string AgreementNumber { get; set; }
        [DataMember]
        public DateTime? AgreementStartDate { get; set; }
        [DataMember]
        public string AgreementTypeDescription { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VitId { get; set; }
        [DataMember]
        public string WatId { get; set; }
    }
}
