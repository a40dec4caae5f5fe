/*
 * One node of an e-form template tree: a node label, template id, name, title, key field,
 * interval, latest version, active flag, the underlying template entity and child nodes of the
 * same type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.Common.Model.Common
{
    [DataContract]
    public class EformTemplateHierarchy
    {
        /// <summary>
        /// Stays null until assigned; a node without children has either null or an empty list
        /// here.
        /// </summary>
        [DataMember]
        public List<EformTemplateHierarchy> Children { get; set; }
        [DataMember]
        public string Node { get; set; }
        [DataMember]
        public string EformDescription { get; set; }
        [DataMember]
        public EformTemplate Entity { get; set; }
        [DataMember]
        public string EformTemplateId { get; set; }
        [DataMember]
        public string EformName { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string TemplateKeyField { get; set; }
        [DataMember]
        public string TemplateTitle { get; set; }
        /// <summary>
        /// The expansion state is serialized along with each node.
        /// </summary>
        [DataMember]
        public bool IsNodeExpanded { get; set; }
        [DataMember]
        public string TemplateInterval { get; set; }
        [DataMember]
        public string TemplateLatestVersion { get; set; }
    }
}
