/*
 * Search filters for one company: a single AccountCode, a MultipleAccountCodes list and
 * AccountDescription text.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class AcccompanyAuxSearchRequest
    {
        /// <summary>
        /// Null unless set, which on the wire differs from an empty list.
        /// </summary>
        [DataMember]
        public List<string> MultipleAccountCodes { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string AccountDescription { get; set; }
    }
}
