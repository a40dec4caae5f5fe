/*
 * Requests vessel account transactions by account type, currency, vessel and date. The date is
 * non-nullable, so an unset one deserializes as DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class VesselAccountTransactionRequest
    {
        [DataMember]
        public OBAccountType AccountType { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public DateTime TransactionDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
