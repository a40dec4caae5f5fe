/*
 * Serializable request that lists account ids and CHD_IDs together with one CHH_ID; both lists
 * stay null unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class AccountDetailsRequest
    {
        [DataMember]
        public List<string> AccountIds { get; set; }
        [DataMember]
        public string CHH_ID { get; set; }
        [DataMember]
        public List<string> CHD_IDs { get; set; }
    }
}
