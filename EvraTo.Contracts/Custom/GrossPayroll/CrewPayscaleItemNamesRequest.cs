/*
 * Serializable request with a list of PsnCodes strings and a FetchSeniorityItems flag; the flag
 * defaults to false when it is not sent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewPayscaleItemNamesRequest
    {
        [DataMember]
        public bool FetchSeniorityItems { get; set; }
        [DataMember]
        public List<string> PsnCodes { get; set; }
    }
}
