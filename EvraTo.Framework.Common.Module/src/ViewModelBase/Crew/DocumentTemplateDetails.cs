using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Crew;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    /// <summary>
    /// A crew document template and its items. Kept beside its enumeration (Enums.DocumentTemplateType),
    /// which lives in this assembly.
    /// </summary>
    [DataContract]
    public class DocumentTemplateDetails
    {
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public Enums.DocumentTemplateType Type { get; set; }
        [DataMember]
        public bool IsDefault { get; set; }
        [DataMember]
        public bool IsOverrideDefaultTemplate { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public List<DocumentTemplateItemDetails> DocumentTemplateItemDetails { get; set; }
    }
}
