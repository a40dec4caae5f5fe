/*
 * Recursive tree node: each node has a numeric id, an expanded flag and a list of child nodes of
 * the same type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FundRequestAccountTreeView
    {
        [DataMember]
        public int TreeId { get; set; }
        [DataMember]
        public bool IsExpanded { get; set; }
        [DataMember]
        public List<FundRequestAccountTreeView> Children { get; set; }
    }
}
