/*
 * Defines a recursive node of a menu-style tree: an id, display text, a UserMenuItemType and a
 * list of child nodes of the same type, nested as deep as the data goes.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Model.Marine.DaughterCraft
{
    [DataContract]
    public class DaughterCraftTreeResponse
    {
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string DisplayText { get; set; }
        [DataMember]
        public UserMenuItemType UserMenuItemType { get; set; }
        /// <summary>
        /// HasChildren is set independently of Children, so a node can flag children while Children
        /// is null or empty.
        /// </summary>
        [DataMember]
        public bool HasChildren { get; set; }
        [DataMember]
        public List<DaughterCraftTreeResponse> Children { get; set; }
    }
}
