/*
 * Carries only a DctName string; no id travels with it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class DocCategoryEntityDetail
    {
        [DataMember]
        public string DctName { get; set; }
    }
}
