/*
 * Pairs a waste discharge detail with an auto-approval flag that reads as false when the payload
 * omits it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class AdditionalOperationalGeneralRemarkDetail
    {
        [DataMember]
        public WasteDischargeDetail WasteDischargeDetail { get; set; }
        [DataMember]
        public bool IsAutoApproved { get; set; }
    }
}
