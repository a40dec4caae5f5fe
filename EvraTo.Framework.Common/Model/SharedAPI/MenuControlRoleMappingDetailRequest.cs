/*
 * Sends one role identifier together with the menu mapping list and the control mapping list;
 * either list deserializes as null when the sender leaves it out.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SharedAPI
{
    [DataContract]
    public class MenuControlRoleMappingDetailRequest
    {
        [DataMember]
        public List<MenuDetailsForMapping> MenuMappingList { get; set; }
        [DataMember]
        public List<ControlModuleMappingDetail> ControlsMappingList { get; set; }
        [DataMember]
        public string RoleIdentifier { get; set; }
    }
}
