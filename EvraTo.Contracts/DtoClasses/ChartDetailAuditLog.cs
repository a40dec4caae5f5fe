/*
 * Audit entry carrying a full set of chart detail account fields alongside UpdatedBy, UpdatedOn,
 * UpdateType and UserName, serialized without logic. Its many byte and byte? fields hold values
 * from 0 to 255. The non-nullable ones read as 0 when a payload omits them, while the nullable
 * ones stay null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class ChartDetailAuditLog
    {
        [DataMember]
        public int? AccOrder { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public int? AccReportLevel { get; set; }
        [DataMember]
        public int? AccReportSequence { get; set; }
        /// <summary>
        /// Nullable byte, so null and 0 are distinct, which the non-nullable fields such as Bank
        /// cannot express.
        /// </summary>
        [DataMember]
        public byte? Aux { get; set; }
        [DataMember]
        public byte? AuxClaims { get; set; }
        [DataMember]
        public byte? AuxGen1 { get; set; }
        [DataMember]
        public byte? AuxGen2 { get; set; }
        [DataMember]
        public byte? AuxGen3 { get; set; }
        [DataMember]
        public byte? AuxNationality { get; set; }
        [DataMember]
        public byte? AuxRank { get; set; }
        [DataMember]
        public byte? AuxSeasonal { get; set; }
        [DataMember]
        public byte? AuxVessel { get; set; }
        [DataMember]
        public byte Bank { get; set; }
        [DataMember]
        public string BdpId { get; set; }
        [DataMember]
        public byte Budget { get; set; }
        [DataMember]
        public byte? BudgetNode { get; set; }
        [DataMember]
        public byte? BudgetSuffix { get; set; }
        [DataMember]
        public string CalcType { get; set; }
        [DataMember]
        public string ChdId { get; set; }
        [DataMember]
        public string ChhId { get; set; }
        [DataMember]
        public byte CrewAcc { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string CurrencyType { get; set; }
        [DataMember]
        public byte? DebtorsAcc { get; set; }
        [DataMember]
        public string DeprecAccumAcc { get; set; }
        [DataMember]
        public string DeprecChgAcc { get; set; }
        /// <summary>
        /// float rate with about seven significant digits; a rate like 0.125 is exact in binary,
        /// but 0.1 is not.
        /// </summary>
        [DataMember]
        public float? DeprecRate { get; set; }
        [DataMember]
        public string DeprecType { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public byte? ExceptCost { get; set; }
        [DataMember]
        public byte FixedAsset { get; set; }
        [DataMember]
        public byte Inactive { get; set; }
        /// <summary>
        /// Level and Sequence are int? values separate from AccReportLevel and AccReportSequence,
        /// and nothing here keeps the pairs in step.
        /// </summary>
        [DataMember]
        public int? Level { get; set; }
        [DataMember]
        public byte? OtherBudgetNode { get; set; }
        /// <summary>
        /// Plain string; nothing here checks it against ChdId or AccountId.
        /// </summary>
        [DataMember]
        public string Parent { get; set; }
        [DataMember]
        public string Posting { get; set; }
        [DataMember]
        public byte PurchaseOrder { get; set; }
        [DataMember]
        public byte Rechargeable { get; set; }
        [DataMember]
        public string ReportDescription { get; set; }
        [DataMember]
        public byte RevalExch { get; set; }
        /// <summary>
        /// Non-nullable Guid, so if the payload omits it the property keeps the type's default
        /// rather than null.
        /// </summary>
        [DataMember]
        public Guid Rowguid { get; set; }
        [DataMember]
        public byte? SalesInvAcc { get; set; }
        [DataMember]
        public int? Sequence { get; set; }
        [DataMember]
        public string SName { get; set; }
        [DataMember]
        public byte Spare3 { get; set; }
        [DataMember]
        public string Spare4 { get; set; }
        [DataMember]
        public byte TCharter { get; set; }
        [DataMember]
        public string Type { get; set; }
        /// <summary>
        /// Update and UpdatedOn are both non-nullable DateTime, so an omitted one becomes
        /// DateTime.MinValue, not null. Nothing here relates the two.
        /// </summary>
        [DataMember]
        public DateTime Update { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime UpdatedOn { get; set; }
        [DataMember]
        public string UpdateType { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public byte VesselSubAcc { get; set; }
        [DataMember]
        public string VoyAccGroup { get; set; }
        [DataMember]
        public byte Voyage { get; set; }
    }
}
