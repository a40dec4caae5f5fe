/*
 * Flat data contract for an insurance view of a vessel: a built year as an integer, start and end
 * dates for two cover periods, and decimal amounts, deductibles and premiums grouped under
 * prefixes such as Hm, IV, War, LoH, PI and FDD. Every member is nullable, so absent figures
 * arrive as null rather than zero, and callers combining them must decide how to treat nulls.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselDetails
{
    [DataContract]
    public class VesselInsuranceTabDetailsResponse
    {
        /// <summary>
        /// Built is an int?, not a DateTime like the build dates on VesselDetail; any conversion
        /// between them happens outside this class.
        /// </summary>
        [DataMember]
        public int? Built { get; set; }
        [DataMember]
        public DateTime? HmStartDate { get; set; }
        [DataMember]
        public DateTime? HmEndDate { get; set; }
        [DataMember]
        public DateTime? PIStartDate { get; set; }
        [DataMember]
        public DateTime? PiEndDate { get; set; }
        [DataMember]
        public decimal? HmAmount { get; set; }
        /// <summary>
        /// Members ending in 2 are separate properties next to the unnumbered ones; no code here
        /// relates or totals the pair.
        /// </summary>
        [DataMember]
        public decimal? HmAmount2 { get; set; }
        [DataMember]
        public decimal? HmDeductible { get; set; }
        [DataMember]
        public decimal? HmAmd { get; set; }
        [DataMember]
        public decimal? HmCollisionDeductible { get; set; }
        [DataMember]
        public decimal? HmIceDamageDeductible { get; set; }
        [DataMember]
        public decimal? HmPremium { get; set; }
        [DataMember]
        public decimal? HmPremium2 { get; set; }
        [DataMember]
        public decimal? IVAmount { get; set; }
        [DataMember]
        public decimal? IVAmount2 { get; set; }
        [DataMember]
        public decimal? IVPremium { get; set; }
        [DataMember]
        public decimal? IVPremium2 { get; set; }
        [DataMember]
        public decimal? WarAmount { get; set; }
        [DataMember]
        public decimal? WarAmount2 { get; set; }
        [DataMember]
        public decimal? WarPremium { get; set; }
        [DataMember]
        public decimal? WarPremium2 { get; set; }
        [DataMember]
        public decimal? LOHDaily { get; set; }
        [DataMember]
        public decimal? LoHPremium { get; set; }
        /// <summary>
        /// From PIRDC to AllOthers each member is an individual figure beside PIPremium, and the
        /// class holds no total; in C# adding a null decimal? to a number yields null, so summing
        /// these needs explicit null handling.
        /// </summary>
        [DataMember]
        public decimal? PIRDC { get; set; }
        [DataMember]
        public decimal? FFO { get; set; }
        [DataMember]
        public decimal? Cargo { get; set; }
        [DataMember]
        public decimal? Crew { get; set; }
        [DataMember]
        public decimal? Property { get; set; }
        [DataMember]
        public decimal? Passengers { get; set; }
        [DataMember]
        public decimal? Pollution { get; set; }
        [DataMember]
        public decimal? StsOperations { get; set; }
        [DataMember]
        public decimal? GA { get; set; }
        [DataMember]
        public decimal? StowawaysDiversion { get; set; }
        [DataMember]
        public decimal? USLJ { get; set; }
        [DataMember]
        public decimal? AllOthers { get; set; }
        [DataMember]
        public decimal? PIPremium { get; set; }
        [DataMember]
        public decimal? FDD { get; set; }
        [DataMember]
        public decimal? FDDPremium { get; set; }
    }
}
