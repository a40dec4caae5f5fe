/*
 * A node in a tree of model dimensions: id, name, level, parent id, model type and value, an
 * override flag, and child nodes of the same type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Shared
{
    [DataContract]
    public class SentinelModelDimensionResponse
    {
        [DataMember]
        public string ModelDimensionId { get; set; }
        [DataMember]
        public string ModelDimensionName { get; set; }
        [DataMember]
        public int? ModelDimensionLevel { get; set; }
        [DataMember]
        public string ModelDimensionParent { get; set; }
        [DataMember]
        public string ModelType { get; set; }
        [DataMember]
        public int? ModelTypeValue { get; set; }
        [DataMember]
        public bool IsOverride { get; set; }
        /// <summary>
        /// The type is recursive: each child can hold its own children, so code that walks the tree
        /// needs recursion or a stack, and a null or empty list ends that branch.
        /// </summary>
        [DataMember]
        public List<SentinelModelDimensionResponse> ChildModelDimensions { get; set; }
    }
}
