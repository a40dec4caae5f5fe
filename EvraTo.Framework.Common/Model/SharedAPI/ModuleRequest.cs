/*
 * Names a module by name and identifier, with an optional isAvailable flag where null is distinct
 * from false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SharedAPI
{
    [DataContract]
    public class ModuleRequest
    {
        [DataMember]
        public string ModuleName { get; set; }
        [DataMember]
        public string ModuleIdentifier { get; set; }
        [DataMember]
        public bool? isAvailable { get; set; }
    }
}
