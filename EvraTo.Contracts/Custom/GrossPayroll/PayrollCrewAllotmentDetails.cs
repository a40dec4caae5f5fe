/*
 * Describes one crew allotment: a nullable amount, a fixed-allotment flag, beneficiary account and
 * bank details, adjustment type, pay centre and comments, keyed by ids such as PPC_Id, CAL_Id and
 * Crew_Id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollCrewAllotmentDetails
    {
        /// <summary>
        /// AllotmentAmount is decimal?, so an allotment with no amount is null rather than 0.
        /// </summary>
        [DataMember]
        public decimal? AllotmentAmount { get; set; }
        [DataMember]
        public string PPC_Id { get; set; }
        /// <summary>
        /// This is a plain bool, so it reads false unless set.
        /// </summary>
        [DataMember]
        public bool IsFixedAllotment { get; set; }
        [DataMember]
        public string BeneficiaryAccountCurrency { get; set; }
        [DataMember]
        public string BeneficiaryAccountName { get; set; }
        [DataMember]
        public string AdjustmentTypeName { get; set; }
        [DataMember]
        public string CAL_Id { get; set; }
        /// <summary>
        /// The account number and swift code are strings, so leading zeros and letters pass through
        /// unchanged.
        /// </summary>
        [DataMember]
        public string BeneficiaryAccountNumber { get; set; }
        [DataMember]
        public string BeneficiaryBank { get; set; }
        [DataMember]
        public string BeneficiaryBankBranch { get; set; }
        [DataMember]
        public string BeneficiaryBankSwiftCode { get; set; }
        [DataMember]
        public string BeneficiaryCountryId { get; set; }
        [DataMember]
        public string Crew_Id { get; set; }
        [DataMember]
        public string AdjustmentTypeId { get; set; }
        [DataMember]
        public string PayCenterId { get; set; }
        [DataMember]
        public string PayCenterName { get; set; }
        [DataMember]
        public string TransactionComments { get; set; }
    }
}
