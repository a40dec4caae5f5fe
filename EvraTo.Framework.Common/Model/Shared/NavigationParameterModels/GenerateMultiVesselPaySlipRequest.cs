using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;

namespace EvraTo.Framework.Common.Model.Shared.NavigationParameterModels
{
    [DataContract]
    public class GenerateMultiVesselPaySlipRequest
    {
        [DataMember]
        public List<string> CrewIds { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public PayslipGenerationStage PayslipGenerationFlag { get; set; }
    }
}
