/*
 * Returns crew account transactions as two lists of the same OBCrewAccountTransactionDetail type,
 * one of list rows and one of summary rows, serialized together.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Login
{
    [DataContract]
    public class AccountTransactionDetail
    {
        [DataMember]
        public List<EvraTo.Contracts.Custom.CrewOnBoard.OBCrewAccountTransactionDetail> ListDetails { get; set; }
        [DataMember]
        public List<EvraTo.Contracts.Custom.CrewOnBoard.OBCrewAccountTransactionDetail> SummaryDetails { get; set; }
    }
}
