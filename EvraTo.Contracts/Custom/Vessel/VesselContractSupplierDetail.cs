/*
 * Holds the full detail of one vessel contract supplier record. It covers supplier type, area,
 * company with address and country, account code, and order and contract numbers. It also holds
 * currency, dates, length, PO frequency, authorisation state, a comment, and a list of contract
 * value details.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class VesselContractSupplierDetail
    {
        /// <summary>
        /// A list of VesselContractValueDetails, in which null and empty are distinct values.
        /// </summary>
        [DataMember]
        public List<VesselContractValueDetails> ContractValueDetails { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        /// <summary>
        /// IsAuthorised, IsRollingPoRequired and SameAsContractValue are bool?, so each has an
        /// unset state besides true and false.
        /// </summary>
        [DataMember]
        public bool? IsAuthorised { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string Area { get; set; }
        [DataMember]
        public string ContractSupplierType { get; set; }
        [DataMember]
        public string CstId { get; set; }
        [DataMember]
        public string CurrenyId { get; set; }
        [DataMember]
        public string VcsId { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// A bare number whose unit travels separately as the ContractLengthPeriod text.
        /// </summary>
        [DataMember]
        public int? ContractLength { get; set; }
        [DataMember]
        public bool? IsRollingPoRequired { get; set; }
        [DataMember]
        public bool? SameAsContractValue { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string ContractLengthPeriod { get; set; }
        [DataMember]
        public string ContractNumber { get; set; }
        [DataMember]
        public string ContractPoFrequency { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string AccountCodeDescription { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string CompanyAddress { get; set; }
        /// <summary>
        /// The country travels both as CntId and as CountryDescription text, and the class keeps
        /// the two independent.
        /// </summary>
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public string CountryDescription { get; set; }
    }
}
