/*
 * Carries one rate line of an invoice rate schedule, linked by IsrId. It holds AP, AR and other
 * account keys, currency, unit, rate values, and rank, nationality and calculation settings.
 * Several ids come with a matching description string, such as RnkId with RankDesc or NatId with
 * NatDescription, but each pair is kept only as independent values and nothing here checks that
 * they agree.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class InvoiceScheduleRateDetailsMain
    {
        [DataMember]
        public string ApAccId { get; set; }
        [DataMember]
        public string ArAccId { get; set; }
        [DataMember]
        public int Attribute { get; set; }
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public string IndRank { get; set; }
        /// <summary>
        /// LineItemRate and LineItemRateMx are non-nullable decimals. An absent rate reads as 0m,
        /// which cannot be told apart from an explicit zero rate.
        /// </summary>
        [DataMember]
        public decimal LineItemRate { get; set; }
        [DataMember]
        public decimal LineItemRateMx { get; set; }
        /// <summary>
        /// LineItemUom and UOMID are separate members, and nothing keeps them in step.
        /// </summary>
        [DataMember]
        public string LineItemUom { get; set; }
        [DataMember]
        public string RcAccId { get; set; }
        [DataMember]
        public string IsrId { get; set; }
        [DataMember]
        public string AuxDescription { get; set; }
        [DataMember]
        public string AuxShortCode { get; set; }
        [DataMember]
        public bool? IsActMonDays { get; set; }
        [DataMember]
        public string IsrHfmc3 { get; set; }
        [DataMember]
        public Guid Rowguid { get; set; }
        [DataMember]
        public string UOMID { get; set; }
        [DataMember]
        public string CcaId { get; set; }
        [DataMember]
        public string NatId { get; set; }
        [DataMember]
        public int? NoOfDays { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        /// <summary>
        /// ScheduleRateType is a nullable enum from the shared accounts enumerations. Null
        /// therefore means no type was set, rather than defaulting to the enum's zero value.
        /// </summary>
        [DataMember]
        public ScheduleRateType? ScheduleRateType { get; set; }
        [DataMember]
        public string AdhocDesc { get; set; }
        [DataMember]
        public string CalculationType { get; set; }
        [DataMember]
        public string ChartDesc { get; set; }
        [DataMember]
        public string CrewType { get; set; }
        [DataMember]
        public string FcsDescription { get; set; }
        [DataMember]
        public string FcsId { get; set; }
        [DataMember]
        public string FnlCalBy { get; set; }
        [DataMember]
        public string FnlCalType { get; set; }
        /// <summary>
        /// FnlDescAttribute is int? while Attribute is int, so only FnlDescAttribute can be null.
        /// </summary>
        [DataMember]
        public int? FnlDescAttribute { get; set; }
        [DataMember]
        public string FnlRateType { get; set; }
        [DataMember]
        public string HOBCalculateBy { get; set; }
        [DataMember]
        public string IsrHfmc1 { get; set; }
        [DataMember]
        public string NatDescription { get; set; }
        [DataMember]
        public string RankCategoryDesc { get; set; }
        [DataMember]
        public string RankDesc { get; set; }
        [DataMember]
        public string Hfmc3Desc { get; set; }
        [DataMember]
        public string Hfmc1Desc { get; set; }
    }
}
