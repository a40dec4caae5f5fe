/*
 * Describes one transaction amount for a person on a vessel, grouped by month, in a form the data
 * contract serializer can send. Every property is a DataMember, so renaming one changes the
 * serialized name that consumers bind to.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Model.Marine.OnboardCrewing
{
    [DataContract]
    public class AccountTransactionAmountOverview
    {
        [DataMember]
        public decimal? Amount { get; set; }
        /// <summary>
        /// Typed enum form of the transaction type. TransactionTypeName and TransactionTypeId
        /// travel separately and are not derived from it in this class.
        /// </summary>
        [DataMember]
        public OBTransactionType TransactionType { get; set; }
        [DataMember]
        public string TransactionTypeName { get; set; }
        [DataMember]
        public DateTime? TransactionDate { get; set; }
        [DataMember]
        public string Month { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string TransactionTypeId { get; set; }
        [DataMember]
        public string AccountTypeId { get; set; }
        [DataMember]
        public string PsnId { get; set; }
        [DataMember]
        public string PsnName { get; set; }
        /// <summary>
        /// Non-nullable, so it reads as false whenever the incoming data omits it.
        /// </summary>
        [DataMember]
        public bool IsDeduction { get; set; }
    }
}
