/*
 * A user id and name with a nullable count, where null leaves the count unknown rather than zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class CollectorUserDetailResponse
    {
        [DataMember]
        public int? MappedCountryCnt { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string UserName { get; set; }
    }
}
