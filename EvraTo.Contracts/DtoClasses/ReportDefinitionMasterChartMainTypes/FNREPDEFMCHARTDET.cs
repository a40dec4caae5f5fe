/*
 * Describes one line of a report definition, keyed by RmdId and linked to a header through RmhId.
 * It holds the line's account ids, column, description, RmdDrcr, level, line number and line type,
 * and the before and after settings for lines, pages and spacing.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.ReportDefinitionMasterChartMainTypes
{
    [DataContract]
    public class FNREPDEFMCHARTDET
    {
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string RmdCol { get; set; }
        [DataMember]
        public string RmdDesc { get; set; }
        [DataMember]
        public string RmdDlineAfter { get; set; }
        [DataMember]
        public string RmdDrcr { get; set; }
        [DataMember]
        public string RmdId { get; set; }
        [DataMember]
        public int? RmdLevel { get; set; }
        /// <summary>
        /// RmdLine is a non-nullable int, so it reads as 0 when absent, while RmdLevel above is
        /// nullable.
        /// </summary>
        [DataMember]
        public int RmdLine { get; set; }
        [DataMember]
        public string RmdLineAfter { get; set; }
        [DataMember]
        public string RmdLineBefore { get; set; }
        [DataMember]
        public string RmdLineType { get; set; }
        /// <summary>
        /// RmdPageAfter, RmdPageBefore and RmdYtdprofit are non-nullable bytes (0 through 255,
        /// default 0), while RmdReversesign, RmdSpaceAfter and RmdSpaceBefore are nullable.
        /// </summary>
        [DataMember]
        public byte RmdPageAfter { get; set; }
        [DataMember]
        public byte RmdPageBefore { get; set; }
        [DataMember]
        public string RmdRepAccNo { get; set; }
        [DataMember]
        public byte? RmdReversesign { get; set; }
        [DataMember]
        public byte? RmdSpaceAfter { get; set; }
        [DataMember]
        public byte? RmdSpaceBefore { get; set; }
        [DataMember]
        public byte RmdYtdprofit { get; set; }
        [DataMember]
        public string RmdYtdprofitCol { get; set; }
        [DataMember]
        public string RmhId { get; set; }
    }
}
