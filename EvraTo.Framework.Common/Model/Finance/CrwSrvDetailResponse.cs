/*
 * A SetId with nullable SignOn and SignOff times; either may be null, and nothing here checks
 * their order.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class CrwSrvDetailResponse
    {
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public DateTime? SignOff { get; set; }
        [DataMember]
        public DateTime? SignOn { get; set; }
    }
}
