/*
 * Describes one role mapping: name, identifier, Guid Id, module name, a primary flag and an
 * optional permission flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Security
{
    [DataContract]
    public class MappingDetails
    {
        /// <summary>
        /// Nullable, so an absent permission serializes as null rather than false.
        /// </summary>
        [DataMember]
        public bool? HasPermission { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public bool IsPrimary { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string ModuleName { get; set; }
        [DataMember]
        public Guid Id { get; set; }
    }
}
