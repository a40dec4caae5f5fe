/*
 * Holds one hull and machinery insurance record. It carries the company ids for the HM, IV, LoH,
 * war and reinsured roles, a flat contact block for each of those five companies, and the cover's
 * amounts, premiums, deductibles, risk numbers, currency and start and end dates. Every money
 * figure is a nullable decimal, so an unfilled amount is null rather than zero. The company
 * details are flat string properties, not nested objects, so each of the five blocks repeats the
 * same ten fields under its own prefix.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.PurchasingVesselInsuranceTypes
{
    [DataContract]
    public class PURCHInsuranceHullMachinery
    {
        /// <summary>
        /// Each CmpId member holds only a company id, and the matching Company block below holds
        /// that company's contact strings. Nothing in this class keeps an id and its block in step.
        /// </summary>
        [DataMember]
        public string CmpIdHmlead { get; set; }
        [DataMember]
        public string CmpIdIvlead { get; set; }
        [DataMember]
        public string CmpIdLoHlead { get; set; }
        [DataMember]
        public string CmpIdReInsured { get; set; }
        [DataMember]
        public string CmpIdWarLead { get; set; }
        /// <summary>
        /// HMLead block: ten strings, from CmpAddr to CntId, for the company in CmpIdHmlead; any of
        /// them may be null.
        /// </summary>
        [DataMember]
        public string CompanyHMLeadCmpAddr { get; set; }
        [DataMember]
        public string CompanyHMLeadCmpEmail { get; set; }
        [DataMember]
        public string CompanyHMLeadCmpMobile { get; set; }
        [DataMember]
        public string CompanyHMLeadCmpName { get; set; }
        [DataMember]
        public string CompanyHMLeadCmpPostCode { get; set; }
        [DataMember]
        public string CompanyHMLeadCmpState { get; set; }
        [DataMember]
        public string CompanyHMLeadCmpTelephone { get; set; }
        [DataMember]
        public string CompanyHMLeadCmpTown { get; set; }
        [DataMember]
        public string CompanyHMLeadCmpWww { get; set; }
        [DataMember]
        public string CompanyHMLeadCntId { get; set; }
        /// <summary>
        /// IVLead block: the same ten fields, for the company in CmpIdIvlead.
        /// </summary>
        [DataMember]
        public string CompanyIVLeadCmpAddr { get; set; }
        [DataMember]
        public string CompanyIVLeadCmpEmail { get; set; }
        [DataMember]
        public string CompanyIVLeadCmpMobile { get; set; }
        [DataMember]
        public string CompanyIVLeadCmpName { get; set; }
        [DataMember]
        public string CompanyIVLeadCmpPostCode { get; set; }
        [DataMember]
        public string CompanyIVLeadCmpState { get; set; }
        [DataMember]
        public string CompanyIVLeadCmpTelephone { get; set; }
        [DataMember]
        public string CompanyIVLeadCmpTown { get; set; }
        [DataMember]
        public string CompanyIVLeadCmpWww { get; set; }
        [DataMember]
        public string CompanyIVLeadCntId { get; set; }
        /// <summary>
        /// LOHLead block: the same ten fields, for the company in CmpIdLoHlead.
        /// </summary>
        [DataMember]
        public string CompanyLOHLeadCmpAddr { get; set; }
        [DataMember]
        public string CompanyLOHLeadCmpEmail { get; set; }
        [DataMember]
        public string CompanyLOHLeadCmpMobile { get; set; }
        [DataMember]
        public string CompanyLOHLeadCmpName { get; set; }
        [DataMember]
        public string CompanyLOHLeadCmpPostCode { get; set; }
        [DataMember]
        public string CompanyLOHLeadCmpState { get; set; }
        [DataMember]
        public string CompanyLOHLeadCmpTelephone { get; set; }
        [DataMember]
        public string CompanyLOHLeadCmpTown { get; set; }
        [DataMember]
        public string CompanyLOHLeadCmpWww { get; set; }
        [DataMember]
        public string CompanyLOHLeadCntId { get; set; }
        /// <summary>
        /// ReInsured block: the same ten fields, for the company in CmpIdReInsured.
        /// </summary>
        [DataMember]
        public string CompanyReInsuredCmpAddr { get; set; }
        [DataMember]
        public string CompanyReInsuredCmpEmail { get; set; }
        [DataMember]
        public string CompanyReInsuredCmpMobile { get; set; }
        [DataMember]
        public string CompanyReInsuredCmpName { get; set; }
        [DataMember]
        public string CompanyReInsuredCmpPostCode { get; set; }
        [DataMember]
        public string CompanyReInsuredCmpState { get; set; }
        [DataMember]
        public string CompanyReInsuredCmpTelephone { get; set; }
        [DataMember]
        public string CompanyReInsuredCmpTown { get; set; }
        [DataMember]
        public string CompanyReInsuredCmpWww { get; set; }
        [DataMember]
        public string CompanyReInsuredCntId { get; set; }
        /// <summary>
        /// WarLead block: the same ten fields, for the company in CmpIdWarLead.
        /// </summary>
        [DataMember]
        public string CompanyWarLeadCmpAddr { get; set; }
        [DataMember]
        public string CompanyWarLeadCmpEmail { get; set; }
        [DataMember]
        public string CompanyWarLeadCmpMobile { get; set; }
        [DataMember]
        public string CompanyWarLeadCmpName { get; set; }
        [DataMember]
        public string CompanyWarLeadCmpPostCode { get; set; }
        [DataMember]
        public string CompanyWarLeadCmpState { get; set; }
        [DataMember]
        public string CompanyWarLeadCmpTelephone { get; set; }
        [DataMember]
        public string CompanyWarLeadCmpTown { get; set; }
        [DataMember]
        public string CompanyWarLeadCmpWww { get; set; }
        [DataMember]
        public string CompanyWarLeadCntId { get; set; }
        /// <summary>
        /// The record has one CurId, and no amount or premium carries its own currency field.
        /// </summary>
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public decimal? PhmAmd { get; set; }
        [DataMember]
        public decimal? PhmCollisionDeductible { get; set; }
        [DataMember]
        public DateTime? PhmEndDate { get; set; }
        [DataMember]
        public decimal? PhmHmamount { get; set; }
        /// <summary>
        /// Several figures come in pairs, such as PhmHmamount and PhmHmamount2 or PhmWarPremium and
        /// PhmWarPremium2. Each pair is two separate members, and nothing here relates or totals
        /// them.
        /// </summary>
        [DataMember]
        public decimal? PhmHmamount2 { get; set; }
        [DataMember]
        public decimal? PhmHmdeductible { get; set; }
        [DataMember]
        public string PhmHmriskNo { get; set; }
        [DataMember]
        public decimal? PhmIceDamageDeductible { get; set; }
        [DataMember]
        public decimal? PhmIceDamagePremium { get; set; }
        [DataMember]
        public decimal? PhmIceDamagePremium2 { get; set; }
        [DataMember]
        public string PhmId { get; set; }
        /// <summary>
        /// PhmIsDeleted is a non-nullable bool, so it deserializes as false when absent.
        /// </summary>
        [DataMember]
        public bool PhmIsDeleted { get; set; }
        [DataMember]
        public decimal? PhmIvamount { get; set; }
        [DataMember]
        public decimal? PhmIvamount2 { get; set; }
        [DataMember]
        public decimal? PhmIvpremium { get; set; }
        [DataMember]
        public decimal? PhmIvpremium2 { get; set; }
        /// <summary>
        /// PhmLoHbasis is a free string beside the decimal LoH daily amount and premium, so no set
        /// of values is enforced here.
        /// </summary>
        [DataMember]
        public string PhmLoHbasis { get; set; }
        [DataMember]
        public decimal? PhmLoHdailyAmount { get; set; }
        [DataMember]
        public decimal? PhmLoHpremium { get; set; }
        [DataMember]
        public string PhmLoHriskNo { get; set; }
        [DataMember]
        public string PhmPrimaryContact { get; set; }
        /// <summary>
        /// PhmStartDate and PhmEndDate are independent nullable dates; nothing here checks their
        /// order.
        /// </summary>
        [DataMember]
        public DateTime? PhmStartDate { get; set; }
        [DataMember]
        public decimal? PhmWarAmount { get; set; }
        [DataMember]
        public decimal? PhmWarAmount2 { get; set; }
        [DataMember]
        public decimal? PhmWarPremium { get; set; }
        [DataMember]
        public decimal? PhmWarPremium2 { get; set; }
        /// <summary>
        /// PviId is a plain string id with no nested object behind it.
        /// </summary>
        [DataMember]
        public string PviId { get; set; }
        /// <summary>
        /// CompanyId is separate from the five CmpId role ids above.
        /// </summary>
        [DataMember]
        public string CompanyId { get; set; }
    }
}
