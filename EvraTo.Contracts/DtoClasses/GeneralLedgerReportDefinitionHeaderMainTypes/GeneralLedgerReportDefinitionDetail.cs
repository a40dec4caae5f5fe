/*
 * Describes one line of a general-ledger report definition, keyed by RddId and placed by RddLine
 * under header RdhId: its account, auxiliary range, column, DebitCredit code, line type, level,
 * and spacing, line and page settings before and after it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.GeneralLedgerReportDefinitionHeaderMainTypes
{
    [DataContract]
    public class GeneralLedgerReportDefinitionDetail
    {
        [DataMember]
        public string AccountId { get; set; }
        /// <summary>
        /// The byte? members (AuxAnalysis, SpaceAfter, SpaceBefore) read as null when not sent,
        /// while PageAfter, PageBefore and YtdProfit are plain bytes that read as 0; all hold 0 to
        /// 255.
        /// </summary>
        [DataMember]
        public byte? AuxAnalysis { get; set; }
        [DataMember]
        public string AuxFrom { get; set; }
        [DataMember]
        public string AuxTo { get; set; }
        [DataMember]
        public string AuxType { get; set; }
        [DataMember]
        public string Column { get; set; }
        [DataMember]
        public string DebitCredit { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string DetailLineAfter { get; set; }
        [DataMember]
        public string DetailLineBefore { get; set; }
        [DataMember]
        public string DoubleLineAfter { get; set; }
        [DataMember]
        public bool? IsAdHoc { get; set; }
        [DataMember]
        public bool? IsCustomized { get; set; }
        [DataMember]
        public int? Level { get; set; }
        [DataMember]
        public string LineType { get; set; }
        [DataMember]
        public byte PageAfter { get; set; }
        [DataMember]
        public byte PageBefore { get; set; }
        [DataMember]
        public string RddId { get; set; }
        [DataMember]
        public int RddLine { get; set; }
        [DataMember]
        public string RdhId { get; set; }
        [DataMember]
        public string ReportAccountNumber { get; set; }
        [DataMember]
        public byte? SpaceAfter { get; set; }
        [DataMember]
        public byte? SpaceBefore { get; set; }
        [DataMember]
        public byte YtdProfit { get; set; }
        [DataMember]
        public string YtdProfitColumn { get; set; }
    }
}
