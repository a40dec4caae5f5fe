/*
 * Serializable request for a bank account number with optional start and end dates, each null when
 * unset.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class BkAccReq
    {
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string BankAccNo { get; set; }
    }
}
