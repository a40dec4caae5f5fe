/*
 * Tree node with a description, an FrdId and children of the same type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class NoiDashboardTreeRes
    {
        [DataMember]
        public string Desc { get; set; }
        [DataMember]
        public string FrdId { get; set; }
        /// <summary>
        /// Children can nest to any depth; a node reachable twice is written twice, and a cycle
        /// makes serialization fail.
        /// </summary>
        [DataMember]
        public List<NoiDashboardTreeRes> FundPeriods { get; set; }
    }
}
