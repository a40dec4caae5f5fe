/*
 * Recursive budget menu node keyed by account: display text, description, identifier, level and
 * parent id, with child nodes of the same type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FundRequestBudgetMenuItem
    {
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public List<EvraTo.Framework.Common.Model.Finance.FundRequestBudgetMenuItem> Children { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string DisplayText { get; set; }
        /// <summary>
        /// Set separately from Children, so nothing here keeps it in step with whether that list is
        /// null or empty.
        /// </summary>
        [DataMember]
        public bool HasChildren { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public int Level { get; set; }
        [DataMember]
        public string ParentId { get; set; }
    }
}
