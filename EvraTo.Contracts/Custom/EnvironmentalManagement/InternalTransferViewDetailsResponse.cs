/*
 * Groups the data for viewing an internal transfer: the waste discharge detail, its oil record,
 * the internal discharge with its tank and position data, and additional event details.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class InternalTransferViewDetailsResponse
    {
        [DataMember]
        public WasteDischargeDetail WasteDischargeDetail { get; set; }
        [DataMember]
        public OilRecord OilRecord { get; set; }
        [DataMember]
        public InternalWasteDischarge InternalWasteDischarge { get; set; }
        [DataMember]
        public List<EnvironmentAdditionalDetailEventMappingResponse> AdditionalDetails { get; set; }
    }
}
