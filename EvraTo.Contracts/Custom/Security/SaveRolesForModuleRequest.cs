/*
 * Saves the role mappings for one module, pairing the module identifier with a list of
 * MappingDetails entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Security
{
    [DataContract]
    public class SaveRolesForModuleRequest
    {
        [DataMember]
        public string ModuleIdentifier { get; set; }
        [DataMember]
        public List<MappingDetails> RolesRequest { get; set; }
    }
}
