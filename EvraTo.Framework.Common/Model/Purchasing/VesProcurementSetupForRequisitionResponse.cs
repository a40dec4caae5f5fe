/*
 * Carries consumable and spare part preference ids plus a list of DefaultHomePortResponse entries.
 * The list stays null when not assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class VesProcurementSetupForRequisitionResponse
    {
        [DataMember]
        public string ConsumablePrefId { get; set; }
        [DataMember]
        public List<DefaultHomePortResponse> DefaultHomePortResponse { get; set; }
        [DataMember]
        public string SparePartPrefId { get; set; }
    }
}
