/*
 * Models one node of a checkable menu tree: its text, checked and expanded state, a dummy-item
 * flag, and string references to its parent, its top parent and its children.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Common
{
    [DataContract]
    public class CheckableUserMenuItem
    {
        [DataMember]
        public string MenuItem { get; set; }
        [DataMember]
        public bool IsDummyItem { get; set; }
        /// <summary>
        /// A single string rather than a collection, so any structure among the children has to be
        /// encoded inside it.
        /// </summary>
        [DataMember]
        public string ChildItems { get; set; }
        [DataMember]
        public bool IsChecked { get; set; }
        [DataMember]
        public string ParentRef { get; set; }
        [DataMember]
        public bool IsExpanded { get; set; }
        [DataMember]
        public string TopParentIdentifier { get; set; }
    }
}
