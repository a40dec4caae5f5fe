/*
 * Describes how the transaction keyed by GltId is split: a calculation method, a type, and an
 * optional start and end date, both nullable.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class GeneralLedgerSplitDetail
    {
        [DataMember]
        public string GltId { get; set; }
        [DataMember]
        public string GsdCalcMethod { get; set; }
        [DataMember]
        public DateTime? GsdEndDate { get; set; }
        [DataMember]
        public DateTime? GsdStartDate { get; set; }
        [DataMember]
        public string GsdType { get; set; }
    }
}
