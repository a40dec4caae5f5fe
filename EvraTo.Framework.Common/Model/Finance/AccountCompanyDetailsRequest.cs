/*
 * Serializable request that holds company ids in one string value.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class AccountCompanyDetailsRequest
    {
        [DataMember]
        public string COY_IDs { get; set; }
    }
}
