/*
 * Carries a vessel id, a log date and one EngineLogBookParameterGroups value as a data contract;
 * an unset ParameterGroup reads 0, which is CylinderOilAccount.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.EngineLogBook
{
    [DataContract]
    public class GetELBParameterByGroupIdRequest
    {
        [DataMember]
        public DateTime LogDate { get; set; }
        [DataMember]
        public EngineLogBookParameterGroups ParameterGroup { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
