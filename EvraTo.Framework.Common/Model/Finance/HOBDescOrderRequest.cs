/*
 * Sends a calculation type string with a list of HOBDescOrderDetails; the list is null unless the
 * sender supplies it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class HOBDescOrderRequest
    {
        [DataMember]
        public string FnlCalType { get; set; }
        [DataMember]
        public List<HOBDescOrderDetails> HOBDescOrderDetails { get; set; }
    }
}
