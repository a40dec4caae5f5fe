/*
 * Filter for one accounting company's general ledger transactions by transaction state, date
 * range, account code, voyage and an optional auxiliary name and value.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class GLTransactionFilter
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public TransactionState TransactionState { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        /// <summary>
        /// FromDate may be null but ToDate cannot, so a ToDate left unset is DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime ToDate { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string AuxValue { get; set; }
        /// <summary>
        /// AuxName is a nullable Auxiliary enum, so it can stay null even when AuxValue is set.
        /// </summary>
        [DataMember]
        public Auxiliary? AuxName { get; set; }
        [DataMember]
        public bool IsCallForPopUp { get; set; }
        [DataMember]
        public string Voyage { get; set; }
    }
}
