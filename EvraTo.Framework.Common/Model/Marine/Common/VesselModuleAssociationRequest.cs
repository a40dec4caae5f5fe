using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Marine;

namespace EvraTo.Framework.Common.Model.Marine.Common
{
    [DataContract]
    public class VesselModuleAssociationRequest
    {
        [DataMember]
        public List<VesModuleAssociationDetail> ModuleAssociations { get; set; }
        [DataMember]
        public string SourcePkId { get; set; }
        [DataMember]
        public string DischargeType { get; set; }
    }
}
