/*
 * Serializable detail line combining ledger identifiers, tax code, amounts in base and line
 * currency, vessel and auxiliary counters, and several HOB-prefixed attributes. Every value-type
 * member except IsAuxCompleted is nullable, so missing data stays null instead of turning into 0,
 * false or DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class RNRAndHOBDetailsResponse
    {
        [DataMember]
        public DateTime? DateEntered { get; set; }
        [DataMember]
        public string TaxCode { get; set; }
        [DataMember]
        public string HVSId { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        /// <summary>
        /// ActualAuxCount and Aux are independent nullable ints; the class neither compares them
        /// nor derives IsAuxCompleted from them.
        /// </summary>
        [DataMember]
        public int? ActualAuxCount { get; set; }
        /// <summary>
        /// Base-currency and line-currency amounts are stored side by side, with no conversion done
        /// here.
        /// </summary>
        [DataMember]
        public decimal? AmtInBaseCurr { get; set; }
        [DataMember]
        public decimal? AmtInLineCurr { get; set; }
        [DataMember]
        public string AttachedDocId { get; set; }
        [DataMember]
        public int? Aux { get; set; }
        [DataMember]
        public string AuxStatus { get; set; }
        [DataMember]
        public string ChartCurrencyId { get; set; }
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public int? CurrencyType { get; set; }
        [DataMember]
        public int? DocCount { get; set; }
        /// <summary>
        /// With no Name on DataMember, underscore names such as GCH_GroupDesc and HBI_PerItemRate
        /// serialize exactly as written, so renaming them changes the wire contract.
        /// </summary>
        [DataMember]
        public string GCH_GroupDesc { get; set; }
        [DataMember]
        public string GlrId { get; set; }
        [DataMember]
        public string GltId { get; set; }
        [DataMember]
        public string HBIId { get; set; }
        [DataMember]
        public decimal? HBI_PerItemRate { get; set; }
        [DataMember]
        public string HOBCategory { get; set; }
        [DataMember]
        public string HOBNationality { get; set; }
        [DataMember]
        public string HOBServiceType { get; set; }
        [DataMember]
        public string HobRank { get; set; }
        [DataMember]
        public string IdrId { get; set; }
        /// <summary>
        /// bool?, so IsInterCo can be true, false or null.
        /// </summary>
        [DataMember]
        public bool? IsInterCo { get; set; }
        [DataMember]
        public string LineText { get; set; }
        [DataMember]
        public string LineType { get; set; }
        [DataMember]
        public decimal? Quantity { get; set; }
        [DataMember]
        public string RatId { get; set; }
        [DataMember]
        public int? RecordNo { get; set; }
        [DataMember]
        public string TaxCodeDesc { get; set; }
        [DataMember]
        public string VesselAux { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string Voucher { get; set; }
        /// <summary>
        /// The only non-nullable value member here; it arrives false when omitted.
        /// </summary>
        [DataMember]
        public bool IsAuxCompleted { get; set; }
    }
}
