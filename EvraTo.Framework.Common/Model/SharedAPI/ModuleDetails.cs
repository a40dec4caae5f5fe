/*
 * Describes one loadable module: its identifiers, file name and path, load mode, and the text,
 * image and tooltip shown for it in a navigator. A sender that omits a member leaves that member
 * at its type's default value: null for strings, false for bools, and zero for LoadMode.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SharedAPI
{
    [DataContract]
    public class ModuleDetails
    {
        [DataMember]
        public string CatalogId { get; set; }
        [DataMember]
        public string DefaultView { get; set; }
        [DataMember]
        public bool IsAvailable { get; set; }
        [DataMember]
        public bool IsShown { get; set; }
        [DataMember]
        public int LoadMode { get; set; }
        [DataMember]
        public string ModuleFilename { get; set; }
        [DataMember]
        public Guid ModuleId { get; set; }
        [DataMember]
        public string ModuleIdentifier { get; set; }
        [DataMember]
        public string ModuleName { get; set; }
        [DataMember]
        public string ModulePath { get; set; }
        [DataMember]
        public string ModuleType { get; set; }
        [DataMember]
        public string NavigatorImage { get; set; }
        [DataMember]
        public string NavigatorText { get; set; }
        [DataMember]
        public string NavigatorTooltip { get; set; }
    }
}
