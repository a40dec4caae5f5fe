/*
 * Data contract describing one child component to copy: its name, alternative number and parent
 * component name, with the ReferencePtrId and ReferenceParentPtrId it points to.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Core
{
    [DataContract]
    public class CopyLibraryChildComponent
    {
        [DataMember]
        public string ParentComponentName { get; set; }
        [DataMember]
        public string AlternativeNumber { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string ReferenceParentPtrId { get; set; }
        [DataMember]
        public string ReferencePtrId { get; set; }
    }
}
