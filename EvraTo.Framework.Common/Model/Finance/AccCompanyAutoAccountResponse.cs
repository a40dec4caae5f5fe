/*
 * Serializable pair that holds an inter-company account code and its description.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class AccCompanyAutoAccountResponse
    {
        [DataMember]
        public string InterCompanyAccount { get; set; }
        [DataMember]
        public string InterCompanyAccountDesc { get; set; }
    }
}
