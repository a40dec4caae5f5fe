/*
 * Models a tree of system areas: each node names its parent by ParentId and also holds its
 * children in ChildSystemAreas, with two flags about components.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class SystemAreaHierarchy
    {
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string SyaId { get; set; }
        [DataMember]
        public string SystemAreaName { get; set; }
        [DataMember]
        public string ParentId { get; set; }
        [DataMember]
        public bool CanAddComponent { get; set; }
        [DataMember]
        public bool ParentComponentRequired { get; set; }
        /// <summary>
        /// The element type is this class, so nodes nest to any depth; a leaf may carry a null or
        /// an empty list.
        /// </summary>
        [DataMember]
        public List<SystemAreaHierarchy> ChildSystemAreas { get; set; }
    }
}
