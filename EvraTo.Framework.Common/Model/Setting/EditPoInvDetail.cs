/*
 * Invoice details for editing against a purchase order: invoice ids and date, supplier ids and
 * names, order and supplier reference numbers, currency, a proforma flag, JournalType, and amounts
 * split into goods, freight, packaging, three tax lines and a total.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Model.Setting
{
    [DataContract]
    public class EditPoInvDetail
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string Currency { get; set; }
        /// <summary>
        /// The component amounts and TotalAmt are stored separately; nothing here checks that
        /// goods, freight, packaging and taxes add up to the total, and any of them may be null.
        /// </summary>
        [DataMember]
        public decimal? FreightAmt { get; set; }
        [DataMember]
        public decimal? GoodsAmt { get; set; }
        /// <summary>
        /// InvDate is non-nullable, so an omitted value deserializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime InvDate { get; set; }
        [DataMember]
        public string InvDocId { get; set; }
        [DataMember]
        public string InvId { get; set; }
        [DataMember]
        public string InvSupId { get; set; }
        [DataMember]
        public string InvSupName { get; set; }
        [DataMember]
        public bool IsProformaInv { get; set; }
        /// <summary>
        /// A nullable enum, so an invoice with no journal type is sent as null.
        /// </summary>
        [DataMember]
        public JournalType? JournalType { get; set; }
        [DataMember]
        public string OrdNumber { get; set; }
        [DataMember]
        public decimal? PackagingAmt { get; set; }
        [DataMember]
        public string SupName { get; set; }
        [DataMember]
        public string SupReferNumber { get; set; }
        [DataMember]
        public decimal? Tax2Amt { get; set; }
        [DataMember]
        public decimal? Tax3Amt { get; set; }
        [DataMember]
        public decimal? Tax4Amt { get; set; }
        [DataMember]
        public decimal? TotalAmt { get; set; }
    }
}
