using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    /// <summary>
    /// The company a port is linked to, with the types the company is assigned.
    /// </summary>
    [DataContract]
    public class CompanyDetail
    {
        [DataMember]
        public List<string> CompanyTypes { get; set; }
    }
}
