/*
 * Bundles a waste discharge record with the tank it was discharged from, in the
 * InternalWasteDischarge shape, its oil record entry and an auto-approval flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class DischargeOfDirtyBallastDetail
    {
        [DataMember]
        public WasteDischargeDetail WasteDischargeDetail { get; set; }
        [DataMember]
        public InternalWasteDischarge DischargeTankDetail { get; set; }
        [DataMember]
        public OilRecord OilRecord { get; set; }
        [DataMember]
        public bool IsAutoApproved { get; set; }
    }
}
