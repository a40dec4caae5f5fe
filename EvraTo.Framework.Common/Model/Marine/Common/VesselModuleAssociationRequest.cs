/*
 * Submits a list of module associations for one source record, identified by SourcePkId, along
 * with a discharge type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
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
        /// <summary>
        /// Non-nullable enum, so when it is left unset it holds DischargeType's zero value.
        /// </summary>
        [DataMember]
        public DischargeType DischargeType { get; set; }
    }
}
