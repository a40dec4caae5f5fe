/*
 * Request carrying a list of nationality ids, which is null if the sender omits it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class NationalityReq
    {
        [DataMember]
        public List<string> NatIds { get; set; }
    }
}
