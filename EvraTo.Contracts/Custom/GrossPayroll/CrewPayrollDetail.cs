/*
 * Serializable payroll row for one crew member: identity and status flags plus a list of
 * CrewTransactionDetail entries, which ImportPayrollTemplate in turn collects into CrewsDetail.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewPayrollDetail
    {
        [DataMember]
        public List<CrewTransactionDetail> CrewTransactionsDetail { get; set; }
        [DataMember]
        public string PpcId { get; set; }
        [DataMember]
        public string CrewName { get; set; }
        [DataMember]
        public bool IsLeaver { get; set; }
        [DataMember]
        public bool IsRollOverBalance { get; set; }
        /// <summary>
        /// RollOverBalance is nullable and separate from IsRollOverBalance, so setting the flag
        /// does not by itself set or clear the amount.
        /// </summary>
        [DataMember]
        public decimal? RollOverBalance { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public int SerialNumber { get; set; }
        /// <summary>
        /// Nullable, so it is null when no sign-on date was supplied.
        /// </summary>
        [DataMember]
        public DateTime? SignOnDate { get; set; }
        [DataMember]
        public bool IsExtraCrew { get; set; }
    }
}
