/*
 * Serializable pair of a company id and a nullable CoyEntityAPValid flag, which is null when
 * unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class AccountingCompanyDetails
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public bool? CoyEntityAPValid { get; set; }
    }
}
