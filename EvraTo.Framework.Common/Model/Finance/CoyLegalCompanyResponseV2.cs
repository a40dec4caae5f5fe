/*
 * Returns only a list of cmpIds, and the list may be null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class CoyLegalCompanyResponseV2
    {
        [DataMember]
        public List<string> cmpIds { get; set; }
    }
}
