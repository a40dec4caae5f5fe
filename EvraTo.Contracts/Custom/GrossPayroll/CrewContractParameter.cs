/*
 * A request carrying a list of PayIds; the list is null when the sender omits it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewContractParameter
    {
        [DataMember]
        public List<string> PayIds { get; set; }
    }
}
