/*
 * Asks for machinery waste types by discharge method, discharge type and OWS flag; both enums are
 * non-nullable and default to their zero values.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class MachineryWasteTypeRequest
    {
        [DataMember]
        public DischargeMethod DischargeMethod { get; set; }
        [DataMember]
        public DischargeType DischargeType { get; set; }
        [DataMember]
        public bool IsOws { get; set; }
    }
}
