/*
 * Carries a template's auto-association choices as two pairs, each an all-flag plus an id list; no
 * code here ties a flag to its list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class ComplianceTemplateMaintainerAutoAssociationDetails
    {
        [DataMember]
        public bool IsVMOAll { get; set; }
        [DataMember]
        public bool IsVTYAll { get; set; }
        [DataMember]
        public List<string> VmoIds { get; set; }
        [DataMember]
        public List<string> VtyIds { get; set; }
    }
}
