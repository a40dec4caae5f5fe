/*
 * Recursive menu node. Each item holds display text, identifiers and a Children list of the same
 * type, and it points to its parent through the ParentIdentifier string, not through an object.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewHOB
{
    [DataContract]
    public class HOBGroupUserMenuItem
    {
        [DataMember]
        public string DisplayText { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string UserMenuItemType { get; set; }
        /// <summary>
        /// HasChildren is set apart from Children, so a sender must keep the flag consistent with
        /// the list. Nodes are written inline without reference tracking, so the tree must contain
        /// no cycles.
        /// </summary>
        [DataMember]
        public bool HasChildren { get; set; }
        [DataMember]
        public List<HOBGroupUserMenuItem> Children { get; set; }
        [DataMember]
        public string ParentIdentifier { get; set; }
        [DataMember]
        public string HrpId { get; set; }
        [DataMember]
        public bool IsNavigateFromVesselReportSummaryView { get; set; }
    }
}
