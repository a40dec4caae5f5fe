/*
 * Bundles a set of configuration values into one data contract. It covers database name and
 * server, a PDF folder, four document suffixes, sales and recharge defaults, indicator integers
 * and numbered prefix/value pairs. Every member is a string or a nullable int, so any setting that
 * is left out arrives as null rather than as a default value.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class MtsInterfaceOptionSetting
    {
        [DataMember]
        public string DbName { get; set; }
        [DataMember]
        public string DbServer { get; set; }
        [DataMember]
        public string PDFFolder { get; set; }
        /// <summary>
        /// The four suffix settings are independent strings; the contract does not require any of
        /// them to be set or to differ from one another.
        /// </summary>
        [DataMember]
        public string SupdocumentsSuffixTIME { get; set; }
        [DataMember]
        public string SupdocumentsSuffixSCM { get; set; }
        [DataMember]
        public string SupdocumentsSuffixCBM { get; set; }
        [DataMember]
        public string SupdocumentsSuffixCAT { get; set; }
        [DataMember]
        public string SalesPostingAccount { get; set; }
        [DataMember]
        public string SalesCustomerAccount { get; set; }
        /// <summary>
        /// SalesInhStatus and SalesDueDate are nullable ints, so a missing value can be told apart
        /// from an explicit 0.
        /// </summary>
        [DataMember]
        public int? SalesInhStatus { get; set; }
        [DataMember]
        public string SalesInhOrigin { get; set; }
        [DataMember]
        public int? SalesDueDate { get; set; }
        /// <summary>
        /// The VAT settings are a nominal entry plus one entry for each currency code written in a
        /// property name; there is no keyed collection, so supporting another currency means adding
        /// another member.
        /// </summary>
        [DataMember]
        public string SalesVatNominal { get; set; }
        [DataMember]
        public string SalesVatUSD { get; set; }
        [DataMember]
        public string SalesVatEUR { get; set; }
        [DataMember]
        public string SalesVatNOK { get; set; }
        [DataMember]
        public int? RechargeInhStatus { get; set; }
        [DataMember]
        public string RechargeInhOrigin { get; set; }
        [DataMember]
        public string RechargeInhSource { get; set; }
        [DataMember]
        public string RechargeDefaultAccId { get; set; }
        [DataMember]
        public string DefaultVesselAux { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        /// <summary>
        /// INDAuxGen1 to INDAuxGen3 and INDSeasonal are nullable ints whose values are not
        /// interpreted anywhere in this contract.
        /// </summary>
        [DataMember]
        public int? INDAuxGen1 { get; set; }
        [DataMember]
        public int? INDAuxGen2 { get; set; }
        [DataMember]
        public int? INDAuxGen3 { get; set; }
        [DataMember]
        public int? INDSeasonal { get; set; }
        /// <summary>
        /// Prefixes and values come as five fixed numbered pairs, such as Aux7Prefix1 with
        /// Aux7PrefixValue1. Consumers must use the same index on both sides of a pair, and a sixth
        /// pair would need two new members.
        /// </summary>
        [DataMember]
        public string Aux7Prefix1 { get; set; }
        [DataMember]
        public string Aux7PrefixValue1 { get; set; }
        [DataMember]
        public string Aux7Prefix2 { get; set; }
        [DataMember]
        public string Aux7PrefixValue2 { get; set; }
        [DataMember]
        public string Aux7Prefix3 { get; set; }
        [DataMember]
        public string Aux7PrefixValue3 { get; set; }
        [DataMember]
        public string Aux7Prefix4 { get; set; }
        [DataMember]
        public string Aux7PrefixValue4 { get; set; }
        [DataMember]
        public string Aux7Prefix5 { get; set; }
        [DataMember]
        public string Aux7PrefixValue5 { get; set; }
        /// <summary>
        /// The four Aux8 values are separate strings, and nothing here requires them to differ.
        /// </summary>
        [DataMember]
        public string Aux8ManagedVesselValue { get; set; }
        [DataMember]
        public string Aux8GroupValue { get; set; }
        [DataMember]
        public string Aux8GroupServiceValue { get; set; }
        [DataMember]
        public string Aux8ThirdPartyValue { get; set; }
    }
}
