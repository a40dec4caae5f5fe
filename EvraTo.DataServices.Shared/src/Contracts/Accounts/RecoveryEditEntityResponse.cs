/*
 * Returns the fields of one recovery line as a WCF data contract. Each property is a DataMember
 * that DataContractSerializer carries under its exact name. The class only holds values, and its
 * amounts, quantities and flags use several different numeric and nullable types, so combining
 * them needs conversions.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class RecoveryEditEntityResponse
    {
        [DataMember]
        public string AccId { get; set; }

        [DataMember]
        public string AuoShortCode { get; set; }

        [DataMember]
        public string CurId { get; set; }

        [DataMember]
        public DateTime? DateEntered { get; set; }

        [DataMember]
        public string IdrId { get; set; }

        [DataMember]
        public string IdrRechargeCode { get; set; }

        [DataMember]
        public string CompanyName { get; set; }

        [DataMember]
        public string IdrRechargeType { get; set; }

        [DataMember]
        public string IdrRecoverFromCmpId { get; set; }

        /// <summary>
        /// IndAmountBase and IndAmountCurr are non-nullable decimals, so an omitted amount reads as
        /// 0 rather than null.
        /// </summary>
        [DataMember]
        public decimal IndAmountBase { get; set; }

        [DataMember]
        public decimal IndAmountCurr { get; set; }

        [DataMember]
        public string IndAuxGen1 { get; set; }

        /// <summary>
        /// The serialized name follows the property name exactly, so IndAuxGen1 and IndAuxgen2
        /// differ in casing on the wire, and renaming either changes its contract name.
        /// </summary>
        [DataMember]
        public string IndAuxgen2 { get; set; }

        [DataMember]
        public string IndAuxgen3 { get; set; }

        [DataMember]
        public string IndAuxVessel { get; set; }

        [DataMember]
        public string IndClaims { get; set; }

        [DataMember]
        public string IndId { get; set; }

        [DataMember]
        public string IndNationality { get; set; }

        [DataMember]
        public string IndPoaccType { get; set; }

        [DataMember]
        public string IndRank { get; set; }

        [DataMember]
        public string IndSeasonal { get; set; }

        [DataMember]
        public string IndText2 { get; set; }

        /// <summary>
        /// byte? rather than bool, so it holds a number from 0 to 255 or null, and readers compare
        /// values instead of testing it as a flag.
        /// </summary>
        [DataMember]
        public byte? IndVatable { get; set; }

        [DataMember]
        public string IndVessel { get; set; }

        /// <summary>
        /// LineItemQty is double? while LineItemRate is decimal?, so multiplying them needs an
        /// explicit cast, and the product is null if either is null. For example, (decimal)2.5
        /// times 10.00 gives 25.000.
        /// </summary>
        [DataMember]
        public double? LineItemQty { get; set; }

        [DataMember]
        public decimal? LineItemRate { get; set; }

        [DataMember]
        public string LineItemUom { get; set; }

        [DataMember]
        public int LineNumber { get; set; }

        [DataMember]
        public string IndHfmc1 { get; set; }

        [DataMember]
        public string IndHfmc3 { get; set; }

        [DataMember]
        public string ErdId { get; set; }

        [DataMember]
        public string LineDetailId { get; set; }

        /// <summary>
        /// Plain bool, so a line sent without it reads as not deleted.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }

        [DataMember]
        public string AccountDescription { get; set; }

        [DataMember]
        public string CrewType { get; set; }

        [DataMember]
        public bool? IsIntercompanyFlag { get; set; }

        [DataMember]
        public string CrewServiceTypeId { get; set; }

        [DataMember]
        public string CrewServiceTypeDescription { get; set; }

        [DataMember]
        public string FcrId { get; set; }

        [DataMember]
        public string FcrOriginalVesselData { get; set; }

        [DataMember]
        public string SetId { get; set; }

        [DataMember]
        public string RnkId { get; set; }

        [DataMember]
        public string StsId { get; set; }

        [DataMember]
        public string CoyId { get; set; }

        /// <summary>
        /// IsUsedInAutoConsume and FcrIsConsumed are nullable, so null (not supplied) stays
        /// distinct from false.
        /// </summary>
        [DataMember]
        public bool? IsUsedInAutoConsume { get; set; }

        [DataMember]
        public bool? FcrIsConsumed { get; set; }

        [DataMember]
        public string FcrAction { get; set; }

        [DataMember]
        public string VesId { get; set; }

        [DataMember]
        public string FcrVesselAux { get; set; }

        [DataMember]
        public string InhId { get; set; }

        [DataMember]
        public string CrwPid { get; set; }

        [DataMember]
        public DateTime? FcrDateEnteredRpa { get; set; }

        [DataMember]
        public decimal? FcrRecoveryValue { get; set; }

        [DataMember]
        public string FcrRecoveryType { get; set; }

        [DataMember]
        public string CrwId { get; set; }

        [DataMember]
        public string CmpId { get; set; }


    }
}
