/*
 * Master template filter by company with an optional active flag; null leaves the flag unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class MasterTemplateListSearchRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public bool? HMI_IsActive { get; set; }
    }
}
