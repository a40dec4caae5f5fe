/*
 * Groups a list of ExtraCrewTransactionDetail entries under one extra crew transaction header id
 * and a PayId; the list is null if not sent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ExtraCrewAdjustmentDetails
    {
        [DataMember]
        public string ExtraCrewTranHeaderId { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public List<ExtraCrewTransactionDetail> TransactionDetails { get; set; }
    }
}
