/*
 * Returns an accounting company's extra configuration: five purchasing tax codes, a withholding
 * tax code, a suspense account and a stock account, each paired with a description property. Every
 * member is a nullable string, so any slot without a value comes back as null.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class AccountingCompanyExtraInfoResponse
    {
        [DataMember]
        public string? CoyId { get; set; }
        [DataMember]
        public string? ChartHeaderId { get; set; }
        /// <summary>
        /// The purchasing taxes are five numbered property pairs rather than a list. The count is
        /// fixed at five, and each code lines up with the description property that has the same
        /// number.
        /// </summary>
        [DataMember]
        public string? PurchasingTax1 { get; set; }
        [DataMember]
        public string? PurchasingTax2 { get; set; }
        [DataMember]
        public string? PurchasingTax3 { get; set; }
        [DataMember]
        public string? PurchasingTax4 { get; set; }
        [DataMember]
        public string? PurchasingTax5 { get; set; }
        [DataMember]
        public string? PurchasingTax1Description { get; set; }
        [DataMember]
        public string? PurchasingTax2Description { get; set; }
        [DataMember]
        public string? PurchasingTax3Description { get; set; }
        [DataMember]
        public string? PurchasingTax4Description { get; set; }
        [DataMember]
        public string? PurchasingTax5Description { get; set; }
        [DataMember]
        public string? WithholdingTax { get; set; }
        [DataMember]
        public string? WithholdingTaxDescription { get; set; }
        [DataMember]
        public string? SuspenseAccount { get; set; }
        [DataMember]
        public string? SuspenseAccountDescription { get; set; }
        [DataMember]
        public string? StockAccount { get; set; }
        [DataMember]
        public string? StockAccountDescription { get; set; }
    }
}
