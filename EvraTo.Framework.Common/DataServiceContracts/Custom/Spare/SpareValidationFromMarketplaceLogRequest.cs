/*
 * Carries a vessel id, a VivId and an IsValidatedFromMarketPlace flag, which defaults to false
 * when absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Spare
{
    [DataContract]
    public class SpareValidationFromMarketplaceLogRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public bool IsValidatedFromMarketPlace { get; set; }
    }
}
