/*
 * Mirrors one chart header: its id, description, ChhCoyType, the accrual account codes held on the
 * header, a renumber indicator, a rebuild flag, and who last updated it and when.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ChartHeaderDetail
    {
        [DataMember]
        public string ChhAccInvAccr { get; set; }
        [DataMember]
        public string ChhAccOrdAccr { get; set; }
        [DataMember]
        public string ChhAcccashaccrual { get; set; }
        [DataMember]
        public string ChhAcccrwtaccrual { get; set; }
        [DataMember]
        public string ChhAcccrwwaccrual { get; set; }
        [DataMember]
        public string ChhAccdisbaccrual { get; set; }
        [DataMember]
        public string ChhAccsdryaccrual { get; set; }
        [DataMember]
        public string ChhId { get; set; }
        [DataMember]
        public string ChhDesc { get; set; }
        [DataMember]
        public string ChhCoyType { get; set; }
        [DataMember]
        public DateTime ChhUpdatedOn { get; set; }
        [DataMember]
        public string ChhUpdatedBy { get; set; }
        /// <summary>
        /// A byte, while ChhRebuildRequired is a bool; both are non-nullable and default to 0 and
        /// false.
        /// </summary>
        [DataMember]
        public byte ChhRenumber { get; set; }
        [DataMember]
        public bool ChhRebuildRequired { get; set; }
    }
}
