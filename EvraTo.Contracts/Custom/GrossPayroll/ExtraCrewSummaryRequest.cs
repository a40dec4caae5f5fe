/*
 * Request with one PayId and a list of PecIds; the list is null when not sent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ExtraCrewSummaryRequest
    {
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public List<string> PecIds { get; set; }
    }
}
