/*
 * Groups the data for a loading and ballasting event: waste discharge detail, oil record,
 * additional details, and a list of tank ROB details.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class LoadingAndBallastingDetailResponse
    {
        [DataMember]
        public WasteDischargeDetail WasteDischargeDetail { get; set; }
        [DataMember]
        public OilRecord OilRecord { get; set; }
        [DataMember]
        public List<EnvironmentAdditionalDetailEventMappingResponse> AdditionalDetails { get; set; }
        [DataMember]
        public List<WasteTankDetailsResponse> WasteROBDetail { get; set; }
    }
}
