/*
 * Carries a list of coyIds; a null list and an empty list serialize differently.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class CoyDetailsRequest
    {
        [DataMember]
        public List<string> coyIds { get; set; }
    }
}
