/*
 * Serializable allotment row combining crew identity and rank, beneficiary bank details, wage
 * currency, a nullable amount and creation date, the fund request status with its display colours,
 * and the pay period name. All members are flat strings, flags and nullable values, and none
 * refers to another contract type.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewPendingPushToAPSAllotmentDetails
    {
        [DataMember]
        public string PtaId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewRank { get; set; }
        [DataMember]
        public string CrewRankCategory { get; set; }
        [DataMember]
        public string CrewNationality { get; set; }
        [DataMember]
        public string BeneficiaryAccountName { get; set; }
        [DataMember]
        public string BeneficiaryBankName { get; set; }
        [DataMember]
        public string BeneficiaryAccountNumber { get; set; }
        [DataMember]
        public string WageCurrencyId { get; set; }
        /// <summary>
        /// Keep this exact spelling, because the serialized member name follows the property name
        /// and renaming it changes the wire contract.
        /// </summary>
        [DataMember]
        public string AllotmenType { get; set; }
        [DataMember]
        public string CenterName { get; set; }
        [DataMember]
        public DateTime? AllotmentCreatedDate { get; set; }
        [DataMember]
        public decimal? TransactionValue { get; set; }
        [DataMember]
        public string FundRequestStatusId { get; set; }
        [DataMember]
        public string FundRequestStatusDescription { get; set; }
        [DataMember]
        public string FundRequestStatusShortCode { get; set; }
        /// <summary>
        /// Foreground and Background are plain strings carried with the status, and no format is
        /// enforced here.
        /// </summary>
        [DataMember]
        public string FundRequestStatusForeground { get; set; }
        [DataMember]
        public string FundRequestStatusBackground { get; set; }
        [DataMember]
        public string PayPeriodName { get; set; }
        /// <summary>
        /// Defaults to false when the sender omits it.
        /// </summary>
        [DataMember]
        public bool IsAPSVesselPeriodExists { get; set; }
    }
}
