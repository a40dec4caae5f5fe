/*
 * Serializable request saving a list of VesselCashAccountCodeMappingDetails rows for one CoyId
 * under one ChartHeaderId; each row carries its own IsDeleted flag.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselOnboardCrew
{
    [DataContract]
    public class SaveVesselCashAccountCodeMappingRequest
    {
        [DataMember]
        public List<VesselCashAccountCodeMappingDetails> TransactionAccountMapping { get; set; }
        [DataMember]
        public string ChartHeaderId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
    }
}
