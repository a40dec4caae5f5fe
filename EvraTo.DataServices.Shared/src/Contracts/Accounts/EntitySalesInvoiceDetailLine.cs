/*
 * Describes one detail line of a sales invoice, carried in
 * EntitySalesInvoiceRequest.SalesInvoiceDetail. It holds the account and transaction date, the
 * amount in base, transaction, local, USD and euro terms, the currency, references and a set of
 * auxiliary analysis codes. Amounts and the date are nullable, while the status and the record
 * number are value types.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class EntitySalesInvoiceDetailLine
    {
        [DataMember]
        public string IndId { get; set; }

        [DataMember]
        public DateTime? TransactionDate { get; set; }

        [DataMember]
        public string AccId { get; set; }

        /// <summary>
        /// As a non-nullable short it reads 0 when the sender omits it, so an absent status cannot
        /// be told apart from a real 0.
        /// </summary>
        [DataMember]
        public short IndAuxStatus { get; set; }

        [DataMember]
        public decimal? IndAmountBase { get; set; }

        [DataMember]
        public decimal? IndAmountCurr { get; set; }

        [DataMember]
        public decimal? IndAmountLocal { get; set; }

        [DataMember]
        public decimal? IndAmountUsd { get; set; }

        [DataMember]
        public decimal? IndAmountEuro { get; set; }

        [DataMember]
        public string CurrId { get; set; }

        [DataMember]
        public string IndRef { get; set; }

        [DataMember]
        public string IndText1 { get; set; }

        [DataMember]
        public string IndVessel { get; set; }

        [DataMember]
        public string IndAuxVessel { get; set; }

        [DataMember]
        public string IndAuxGen1 { get; set; }

        [DataMember]
        public string IndAuxGen2 { get; set; }

        [DataMember]
        public string IndAuxGen3 { get; set; }

        [DataMember]
        public string IndSeasonal { get; set; }

        [DataMember]
        public string IndNationality { get; set; }

        [DataMember]
        public string IndRank { get; set; }

        [DataMember]
        public string AuoShortCode { get; set; }

        [DataMember]
        public string IndHfmc1 { get; set; }

        [DataMember]
        public string IndHfmc3 { get; set; }

        /// <summary>
        /// A non-nullable int: an omitted record number arrives as 0, so several lines can share
        /// that value.
        /// </summary>
        [DataMember]
        public int IndRecNo { get; set; }

        [DataMember]
        public string IndPoaccType { get; set; }
    }


}
