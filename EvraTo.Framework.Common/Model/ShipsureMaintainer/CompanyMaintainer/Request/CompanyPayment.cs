/*
 * Carries a company's payment profile: payee name, address, contact details and state; credit
 * terms and hold state; holding account and company codes; Hfmc1 and Hfmc3 codes; country and
 * location; invoice method; and a vessel name. Every member is either a string or a nullable
 * value, so a sender may fill only some members, and each unset one deserializes as null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request
{
    [DataContract]
    public class CompanyPayment
    {
        [DataMember]
        public string ChdDesc { get; set; }
        [DataMember]
        public string ChhId { get; set; }
        [DataMember]
        public string CmpAlternateCode { get; set; }
        [DataMember]
        public string CmpAuxiliaryCode { get; set; }
        [DataMember]
        public string CmpCoyId { get; set; }
        [DataMember]
        public string CmpHoldingAccId { get; set; }
        [DataMember]
        public string CmpHoldingCoy { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        /// <summary>
        /// CopCreditLimit through CopStartDate, along with CreditDays, ExpectedMonthlyBilling,
        /// ProjectValue, PatIdHoldReason and YearsInBusiness, share names and types with
        /// CreditControlDetails, so values can be copied between the two by name.
        /// </summary>
        [DataMember]
        public decimal? CopCreditLimit { get; set; }
        [DataMember]
        public string CopId { get; set; }
        [DataMember]
        public bool? CopIsOnHold { get; set; }
        [DataMember]
        public int? CopPaymentDays { get; set; }
        [DataMember]
        public string CopSalesInvoiceEmail { get; set; }
        [DataMember]
        public DateTime? CopStartDate { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public int? CreditDays { get; set; }
        /// <summary>
        /// Hfmc1 and Hfmc3 each appear as a short code, a description and a default further down;
        /// nothing here keeps the three in step.
        /// </summary>
        [DataMember]
        public string Hfmc1ShortCode { get; set; }
        [DataMember]
        public string Hfmc3ShortCode { get; set; }
        [DataMember]
        public string Hfmc1Desc { get; set; }
        [DataMember]
        public string Hfmc3Desc { get; set; }
        [DataMember]
        public string LocationCode { get; set; }
        [DataMember]
        public string PayeePostCode { get; set; }
        [DataMember]
        public string PreferredCommunication { get; set; }
        [DataMember]
        public decimal? ExpectedMonthlyBilling { get; set; }
        [DataMember]
        public string PayeeAddress { get; set; }
        [DataMember]
        public string PayeeEmail { get; set; }
        [DataMember]
        public string PayeeName { get; set; }
        [DataMember]
        public string PayeeState { get; set; }
        [DataMember]
        public decimal? ProjectValue { get; set; }
        [DataMember]
        public string PatIdHoldReason { get; set; }
        [DataMember]
        public string PayeeFax { get; set; }
        [DataMember]
        public string PayeeTown { get; set; }
        [DataMember]
        public decimal? YearsInBusiness { get; set; }
        [DataMember]
        public string DefaultHfmc1 { get; set; }
        [DataMember]
        public string DefaultHfmc3 { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string SupplierInvoiceMethodId { get; set; }
    }
}
