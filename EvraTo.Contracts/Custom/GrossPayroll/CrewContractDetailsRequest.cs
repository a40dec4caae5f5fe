/*
 * A request carrying a list of contract identifiers; the list is null if not sent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewContractDetailsRequest
    {
        [DataMember]
        public List<string> ContractIDs { get; set; }
    }
}
