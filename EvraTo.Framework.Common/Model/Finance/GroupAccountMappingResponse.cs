/*
 * Result of a group account mapping: success and match flags, the matched account and group ids, a
 * group description and an error text.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GroupAccountMappingResponse
    {
        [DataMember]
        public string ErrorMsg { get; set; }
        [DataMember]
        public string AccId { get; set; }
        /// <summary>
        /// The two flags are independent, so every combination of success and match can be
        /// represented.
        /// </summary>
        [DataMember]
        public bool IsMatchingAccFound { get; set; }
        [DataMember]
        public bool IsSuccess { get; set; }
        [DataMember]
        public string DestinationGcmId { get; set; }
        [DataMember]
        public string GchId { get; set; }
        [DataMember]
        public string GroupDesc { get; set; }
    }
}
