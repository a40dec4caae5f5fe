/*
 * Data contract for one fixed asset detail line. It covers status, identifiers, location, serial
 * number and tag, and purchase and depreciation amounts and dates. It also covers disposal and
 * transfer details and impairment, residual and net book values. The money and date members are
 * nullable, so absent values stay null instead of becoming 0 or DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class FixedAssetsDetailResponse
    {
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string FixedAssetDetailId { get; set; }
        [DataMember]
        public string AssetDescription { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public string SerialNo { get; set; }
        [DataMember]
        public string AssetTag { get; set; }
        [DataMember]
        public DateTime? Date { get; set; }
        [DataMember]
        public decimal? PurchaseAmount { get; set; }
        [DataMember]
        public decimal? DepreciationAmount { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public int? AssetNumber { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public DateTime? PurchasingReceivedDate { get; set; }
        [DataMember]
        public string AssetLineItemId { get; set; }
        [DataMember]
        public DateTime? DepreciationStartDate { get; set; }
        [DataMember]
        public decimal? SalesProceedsAmount { get; set; }
        [DataMember]
        public DateTime? DisposalDate { get; set; }
        [DataMember]
        public string TransferredToCoy { get; set; }
        [DataMember]
        public string TransferredToCoyName { get; set; }
        [DataMember]
        public decimal? ResidualValue { get; set; }
        [DataMember]
        public DateTime? ImpairmentDate { get; set; }
        /// <summary>
        /// IsImpairment is a non-nullable flag held beside the nullable ImpairmentDate and
        /// ImpairmentValue. The class does not tie them together, so a false flag can arrive with
        /// those values set.
        /// </summary>
        [DataMember]
        public bool IsImpairment { get; set; }
        [DataMember]
        public decimal? ImpairmentValue { get; set; }
        /// <summary>
        /// NetBookValue is a stored figure; it is not computed here from the purchase,
        /// depreciation, impairment or residual amounts.
        /// </summary>
        [DataMember]
        public decimal? NetBookValue { get; set; }
        [DataMember]
        public string FahId { get; set; }
        [DataMember]
        public decimal? CreditAmount { get; set; }
        [DataMember]
        public string InhVoucher { get; set; }
    }
}
