using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class AdditionalOperationalProcedureTemplateDetailsResponse
    {
        [DataMember]
        public WasteDischargeDetail WasteDischargeDetail { get; set; }
    }
}
