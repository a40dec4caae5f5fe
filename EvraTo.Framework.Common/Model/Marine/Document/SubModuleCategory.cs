/*
 * Data contract for a category row: DctId, Category and SearchTag, tied to a sub-module by SsmId,
 * SubModuleName and ModuleIdentifier.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Document
{
    [DataContract]
    public class SubModuleCategory
    {
        [DataMember]
        public string DctId { get; set; }
        /// <summary>
        /// SearchTag also appears on SubModuleCategoryRequest.
        /// </summary>
        [DataMember]
        public string SearchTag { get; set; }
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public string SsmId { get; set; }
        [DataMember]
        public string SubModuleName { get; set; }
        [DataMember]
        public string ModuleIdentifier { get; set; }
    }
}
