/*
 * Carries one company's payment settings as a data contract: credit days and limit, a hold flag,
 * pay-to name, address and contact fields, a start date, and a nested lookup object that holds a
 * description. Every value-type member is nullable, so an absent value stays null rather than
 * becoming zero or false.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class CompanyPaymentDetail
    {
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public int? CopCreditDays { get; set; }
        [DataMember]
        public decimal? CopCreditLimit { get; set; }
        [DataMember]
        public string CopId { get; set; }
        [DataMember]
        public bool? CopIsOnHold { get; set; }
        [DataMember]
        public string CopLocCode { get; set; }
        [DataMember]
        public string CopPayAddress { get; set; }
        [DataMember]
        public string CopPayCntId { get; set; }
        [DataMember]
        public string CopPayEmail { get; set; }
        [DataMember]
        public string CopPayFax { get; set; }
        [DataMember]
        public string CopPayName { get; set; }
        [DataMember]
        public string CopPayPostCode { get; set; }
        [DataMember]
        public string CopPayTown { get; set; }
        [DataMember]
        public string CopPreferredComm { get; set; }
        [DataMember]
        public DateTime? CopStartDate { get; set; }
        [DataMember]
        public string CopState { get; set; }
        [DataMember]
        public string PatIdHoldReason { get; set; }
        /// <summary>
        /// Nested contract that stays null when the sender omits it, so check it before reading
        /// PatDescription.
        /// </summary>
        [DataMember]
        public PurchattributeLookupEntityDetails PurchAttributeLookup { get; set; }
    }
}
