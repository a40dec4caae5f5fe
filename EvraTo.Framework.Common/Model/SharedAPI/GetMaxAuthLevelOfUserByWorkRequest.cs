/*
 * Request pairing a WorkFlowFunctionalityEnum with a ModuleEnum; both are non-nullable, so omitted
 * values arrive as the enum's zero value.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Model.SharedAPI
{
    [DataContract]
    public class GetMaxAuthLevelOfUserByWorkRequest
    {
        [DataMember]
        public WorkFlowFunctionalityEnum Functionality { get; set; }
        [DataMember]
        public ModuleEnum Module { get; set; }
    }
}
