/*
 * Returns one payroll summary row for a client and vessel under a pay period: pay days, totals for
 * earnings, deductions, expenses and contributions, several balance figures, a currency, file
 * sending and email status, and the allotment file option. It only carries values; none of the
 * balances is computed from the others in this type, so the producer must fill each one.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollSummaryResponse
    {
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public int PayDays { get; set; }
        [DataMember]
        public decimal? TotalDeduction { get; set; }
        [DataMember]
        public decimal? TotalEarning { get; set; }
        [DataMember]
        public decimal? TotalExpense { get; set; }
        [DataMember]
        public decimal? TotalContribution { get; set; }
        [DataMember]
        public int? CrwInvalidContractCount { get; set; }
        /// <summary>
        /// IsVesselOnboard is a nullable bool, so it has three states: true, false and null.
        /// </summary>
        [DataMember]
        public bool? IsVesselOnboard { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public decimal? TotalBalance { get; set; }
        [DataMember]
        public decimal? PreviousBalance { get; set; }
        /// <summary>
        /// TotalPageCount is a per-row member, so a list of rows carries it once on each row.
        /// </summary>
        [DataMember]
        public int TotalPageCount { get; set; }
        [DataMember]
        public string CrewEttId { get; set; }
        [DataMember]
        public string PayEttId { get; set; }
        [DataMember]
        public decimal? ContractualEarning { get; set; }
        [DataMember]
        public decimal? RolloverBalance { get; set; }
        [DataMember]
        public decimal? EstimatedBalance { get; set; }
        [DataMember]
        public decimal? AccumulativeBalance { get; set; }
        [DataMember]
        public decimal? AdditionalEarning { get; set; }
        [DataMember]
        public decimal? Balance { get; set; }
        [DataMember]
        public string FileSendStatus { get; set; }
        [DataMember]
        public string EmailDescription { get; set; }
        /// <summary>
        /// AllotmentFileOption is a nullable int sent together with its description string.
        /// </summary>
        [DataMember]
        public int? AllotmentFileOption { get; set; }
        [DataMember]
        public string AllotmentFileOptionDescription { get; set; }
    }
}
