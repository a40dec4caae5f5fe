/*
 * Request contract carrying a SubModuleId and a SearchTag string, either of which may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Document
{
    [DataContract]
    public class SubModuleCategoryRequest
    {
        [DataMember]
        public string SubModuleId { get; set; }
        [DataMember]
        public string SearchTag { get; set; }
    }
}
