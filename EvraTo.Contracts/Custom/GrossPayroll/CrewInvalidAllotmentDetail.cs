/*
 * Describes one crew allotment with an error. It holds the beneficiary account and bank, crew
 * names and rank, nationality, contract, pay centre, generation date, allotment type and wage
 * amount with currency, with the message in Error.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewInvalidAllotmentDetail
    {
        [DataMember]
        public string BNFAccountName { get; set; }
        [DataMember]
        public string CrwForeName { get; set; }
        [DataMember]
        public string CrwMiddleNames { get; set; }
        [DataMember]
        public string CrwSurname { get; set; }
        [DataMember]
        public string PtaID { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string CalId { get; set; }
        [DataMember]
        public string RnkDescription { get; set; }
        [DataMember]
        public string RnkShortCode { get; set; }
        [DataMember]
        public string NatId { get; set; }
        [DataMember]
        public string Contract { get; set; }
        [DataMember]
        public string PayCentreId { get; set; }
        [DataMember]
        public string PayCentre { get; set; }
        [DataMember]
        public string PayCenterShortCode { get; set; }
        /// <summary>
        /// A nullable DateTime, so a missing generation date stays null rather than becoming
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? GenerationDate { get; set; }
        [DataMember]
        public string AllotmentType { get; set; }
        /// <summary>
        /// A nullable decimal paired with the WageCur string below it.
        /// </summary>
        [DataMember]
        public decimal? WageAmount { get; set; }
        [DataMember]
        public string WageCur { get; set; }
        [DataMember]
        public string BNFBankName { get; set; }
        [DataMember]
        public string BNFAccountNumber { get; set; }
        /// <summary>
        /// A free-text error; this contract does not restrict it to a fixed set of values.
        /// </summary>
        [DataMember]
        public string Error { get; set; }
    }
}
