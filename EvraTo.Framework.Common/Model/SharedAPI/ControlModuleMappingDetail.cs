/*
 * One control's access entry within a module: module identifier and name, control id, identifier
 * and name, and HasAccess. HasAccess is a plain bool, so it defaults to false when absent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SharedAPI
{
    [DataContract]
    public class ControlModuleMappingDetail
    {
        [DataMember]
        public string ModuleIdentifier { get; set; }
        [DataMember]
        public Guid ControlId { get; set; }
        [DataMember]
        public string ControlIdentifier { get; set; }
        [DataMember]
        public string ControlName { get; set; }
        [DataMember]
        public bool HasAccess { get; set; }
        [DataMember]
        public string ModuleName { get; set; }
    }
}
