/*
 * Records how a general ledger transaction, keyed by GLTId, is split: a split type and a
 * calculation method as strings, and a start and an end date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [Serializable]
    [DataContract]
    public class GeneralLedgerTransactionSplitDetails
    {
        [DataMember]
        public string GLTId { get; set; }
        [DataMember]
        public string SplitType { get; set; }
        [DataMember]
        public string CalculationMethod { get; set; }
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Shallow copy via MemberwiseClone. The strings and DateTime values it copies are
        /// immutable, so the two objects share no mutable state.
        /// </summary>
        public GeneralLedgerTransactionSplitDetails Clone()
        {
            GeneralLedgerTransactionSplitDetails i = new GeneralLedgerTransactionSplitDetails();
            i = (GeneralLedgerTransactionSplitDetails)this.MemberwiseClone();
            return i;
        }
    }
}
