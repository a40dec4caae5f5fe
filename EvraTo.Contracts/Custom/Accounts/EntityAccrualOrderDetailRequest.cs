/*
 * Request for the accrual order rows of one accounting company at an optional accrual date, with a
 * flag that selects received status.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class EntityAccrualOrderDetailRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public DateTime? AccrualDate { get; set; }
        [DataMember]
        public bool IsReceivedStatus { get; set; }
    }
}
