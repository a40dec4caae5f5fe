/*
 * One posting line for allotments: account code, beneficiary and wage amounts, a reference, a text
 * and a transaction date. The amounts are nullable but the date is not.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class AllotmentsDetailsToPost
    {
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public decimal? BnfAmount { get; set; }
        [DataMember]
        public string Pta_ID { get; set; }
        [DataMember]
        public string Reference { get; set; }
        [DataMember]
        public string Text { get; set; }
        [DataMember]
        public DateTime TransactionDate { get; set; }
        [DataMember]
        public decimal? WageAmount { get; set; }
    }
}
