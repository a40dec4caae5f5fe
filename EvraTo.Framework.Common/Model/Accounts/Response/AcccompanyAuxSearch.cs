using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts.Response
{
    [DataContract]
    public class AcccompanyAuxSearch
    {
        [DataMember]
        public List<string> CoyIds { get; set; }
        [DataMember]
        public List<string> MultipleAccountCodes { get; set; }
    }
}
