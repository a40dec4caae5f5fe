/*
 * Serializable batch record: batch number, bank name, an optional batch date and time, status, who
 * requested processing and why processing failed, with everything but the date held as strings.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class BkBatchProDetails
    {
        [DataMember]
        public DateTime? BatchDateTime { get; set; }
        [DataMember]
        public string BankName { get; set; }
        [DataMember]
        public string BatchNo { get; set; }
        [DataMember]
        public string BatchProFailedReason { get; set; }
        [DataMember]
        public string BatchProcReqBy { get; set; }
        [DataMember]
        public string BatchStatus { get; set; }
    }
}
