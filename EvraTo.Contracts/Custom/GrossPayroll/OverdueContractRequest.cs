/*
 * Wraps a list of pay identifiers, and the list stays null unless the sender sets it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class OverdueContractRequest
    {
        [DataMember]
        public List<string> PayIds { get; set; }
    }
}
