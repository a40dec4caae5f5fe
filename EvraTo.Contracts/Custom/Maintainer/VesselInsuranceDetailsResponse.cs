/*
 * Returns one vessel's insurance summary as a flat row. It holds the vessel and client fields,
 * then amounts, premiums, deductibles, leads, risk numbers, currencies and start and end dates,
 * grouped by prefixes such as Hm, IV, LoH, PI and War. Every numeric and date field is nullable,
 * so a value that was never filled serializes as null rather than zero. Some groups come in pairs
 * such as HmAmount and HmAmount2, and the class holds both without relating them.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class VesselInsuranceDetailsResponse
    {
        [DataMember]
        public decimal? AllOthers { get; set; }
        [DataMember]
        public string Broker { get; set; }
        /// <summary>
        /// Built is a nullable int, unlike the decimal money fields around it.
        /// </summary>
        [DataMember]
        public int? Built { get; set; }
        [DataMember]
        public decimal? Cargo { get; set; }
        [DataMember]
        public string Client { get; set; }
        [DataMember]
        public string ClientCmpId { get; set; }
        [DataMember]
        public decimal? Crew { get; set; }
        [DataMember]
        public decimal? FDD { get; set; }
        [DataMember]
        public decimal? FDDPremium { get; set; }
        [DataMember]
        public decimal? FFO { get; set; }
        [DataMember]
        public string Flag { get; set; }
        [DataMember]
        public decimal? GA { get; set; }
        [DataMember]
        public string HMLead { get; set; }
        [DataMember]
        public string HMRiskNo { get; set; }
        [DataMember]
        public decimal? HmAmd { get; set; }
        /// <summary>
        /// HmAmount, HmAmount2 and the matching premiums are separate values, so any total has to
        /// be computed by the caller.
        /// </summary>
        [DataMember]
        public decimal? HmAmount { get; set; }
        [DataMember]
        public decimal? HmAmount2 { get; set; }
        [DataMember]
        public decimal? HmCollisionDeductible { get; set; }
        [DataMember]
        public string HmCurrency { get; set; }
        [DataMember]
        public decimal? HmDeductible { get; set; }
        /// <summary>
        /// HmStartDate and HmEndDate are independent nullable values, and no order between them is
        /// enforced here.
        /// </summary>
        [DataMember]
        public DateTime? HmEndDate { get; set; }
        [DataMember]
        public decimal? HmIceDamageDeductible { get; set; }
        [DataMember]
        public decimal? HmPremium { get; set; }
        [DataMember]
        public decimal? HmPremium2 { get; set; }
        [DataMember]
        public string HmPrimaryContact { get; set; }
        [DataMember]
        public DateTime? HmStartDate { get; set; }
        [DataMember]
        public decimal? IVAmount { get; set; }
        [DataMember]
        public decimal? IVAmount2 { get; set; }
        [DataMember]
        public string IVLead { get; set; }
        [DataMember]
        public decimal? IVPremium { get; set; }
        [DataMember]
        public decimal? IVPremium2 { get; set; }
        [DataMember]
        public decimal? LOHDaily { get; set; }
        [DataMember]
        public string LoHLead { get; set; }
        [DataMember]
        public decimal? LoHPremium { get; set; }
        /// <summary>
        /// LohBasis and LohRiskNo are cased differently from LoHLead and LoHPremium; since each
        /// property name is its element name on the wire, renaming any of them changes the
        /// serialized form.
        /// </summary>
        [DataMember]
        public string LohBasis { get; set; }
        [DataMember]
        public string LohRiskNo { get; set; }
        [DataMember]
        public string Manager { get; set; }
        [DataMember]
        public string PICurrency { get; set; }
        [DataMember]
        public string PILead { get; set; }
        [DataMember]
        public decimal? PIPremium { get; set; }
        [DataMember]
        public string PIPrimaryContact { get; set; }
        [DataMember]
        public decimal? PIRDC { get; set; }
        [DataMember]
        public string PIRiskNo { get; set; }
        /// <summary>
        /// PIStartDate and PiEndDate also differ in case, and, as with the LoH fields, each name
        /// goes onto the wire exactly as written.
        /// </summary>
        [DataMember]
        public DateTime? PIStartDate { get; set; }
        [DataMember]
        public decimal? Passengers { get; set; }
        [DataMember]
        public DateTime? PiEndDate { get; set; }
        [DataMember]
        public decimal? Pollution { get; set; }
        [DataMember]
        public decimal? Property { get; set; }
        [DataMember]
        public string PviId { get; set; }
        [DataMember]
        public string ReInsured { get; set; }
        [DataMember]
        public decimal? StowawaysDiversion { get; set; }
        [DataMember]
        public decimal? StsOperations { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public decimal? USLJ { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public decimal? WarAmount { get; set; }
        [DataMember]
        public decimal? WarAmount2 { get; set; }
        [DataMember]
        public string WarLead { get; set; }
        [DataMember]
        public decimal? WarPremium { get; set; }
        [DataMember]
        public decimal? WarPremium2 { get; set; }
    }
}
