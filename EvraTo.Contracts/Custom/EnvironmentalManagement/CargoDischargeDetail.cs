/*
 * Bundles a waste discharge record with its internal-transfer entry and oil record entry;
 * IsInternal and IsAutoApproved are plain flags that default to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class CargoDischargeDetail
    {
        [DataMember]
        public WasteDischargeDetail WasteDischargeDetail { get; set; }
        [DataMember]
        public InternalWasteDischarge InternalWasteDischarge { get; set; }
        [DataMember]
        public OilRecord OilRecord { get; set; }
        [DataMember]
        public bool IsInternal { get; set; }
        [DataMember]
        public bool IsAutoApproved { get; set; }
    }
}
