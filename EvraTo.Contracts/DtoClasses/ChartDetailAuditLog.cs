using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class ChartDetailAuditLog
    {
        [DataMember]
        public string AccOrder { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string AccReportLevel { get; set; }
        [DataMember]
        public string AccReportSequence { get; set; }
        [DataMember]
        public string Aux { get; set; }
        [DataMember]
        public string AuxClaims { get; set; }
        [DataMember]
        public string AuxGen1 { get; set; }
        [DataMember]
        public string AuxGen2 { get; set; }
        [DataMember]
        public string AuxGen3 { get; set; }
        [DataMember]
        public string AuxNationality { get; set; }
        [DataMember]
        public string AuxRank { get; set; }
        [DataMember]
        public string AuxSeasonal { get; set; }
        [DataMember]
        public string AuxVessel { get; set; }
        [DataMember]
        public string Bank { get; set; }
        [DataMember]
        public string BdpId { get; set; }
        [DataMember]
        public string Budget { get; set; }
        [DataMember]
        public string BudgetNode { get; set; }
        [DataMember]
        public string BudgetSuffix { get; set; }
        [DataMember]
        public string CalcType { get; set; }
        [DataMember]
        public string ChdId { get; set; }
        [DataMember]
        public string ChhId { get; set; }
        [DataMember]
        public string CrewAcc { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string CurrencyType { get; set; }
        [DataMember]
        public string DebtorsAcc { get; set; }
        [DataMember]
        public string DeprecAccumAcc { get; set; }
        [DataMember]
        public string DeprecChgAcc { get; set; }
        [DataMember]
        public decimal? DeprecRate { get; set; }
        [DataMember]
        public string DeprecType { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public decimal? ExceptCost { get; set; }
        [DataMember]
        public string FixedAsset { get; set; }
        [DataMember]
        public string Inactive { get; set; }
        [DataMember]
        public string Level { get; set; }
        [DataMember]
        public string OtherBudgetNode { get; set; }
        [DataMember]
        public string Parent { get; set; }
        [DataMember]
        public string Posting { get; set; }
        [DataMember]
        public string PurchaseOrder { get; set; }
        [DataMember]
        public string Rechargeable { get; set; }
        [DataMember]
        public string ReportDescription { get; set; }
        [DataMember]
        public string RevalExch { get; set; }
        [DataMember]
        public Guid Rowguid { get; set; }
        [DataMember]
        public string SalesInvAcc { get; set; }
        [DataMember]
        public string Sequence { get; set; }
        [DataMember]
        public string SName { get; set; }
        [DataMember]
        public string Spare3 { get; set; }
        [DataMember]
        public string Spare4 { get; set; }
        [DataMember]
        public string TCharter { get; set; }
        [DataMember]
        public string Type { get; set; }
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
        public string VesselSubAcc { get; set; }
        [DataMember]
        public string VoyAccGroup { get; set; }
        [DataMember]
        public string Voyage { get; set; }
    }
}
