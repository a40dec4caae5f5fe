/*
 * Flags which setup detail groups are missing, one nullable bool per group. Each flag therefore
 * has three states: true, false or null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class VoyageSetupValidationDetails
    {
        /// <summary>
        /// Reading a flag with == true treats null the same as false. Check HasValue where a flag
        /// that was never set must differ from false.
        /// </summary>
        [DataMember]
        public bool? IsCargoDetailMissing { get; set; }
        [DataMember]
        public bool? IsDraftDetailMissing { get; set; }
        [DataMember]
        public bool? IsEquipmentCountDetailMissing { get; set; }
        [DataMember]
        public bool? IsFWTypeDetailMissing { get; set; }
        [DataMember]
        public bool? IsFreshWaterTankDetailMissing { get; set; }
        [DataMember]
        public bool? IsFuelTankDetailMissing { get; set; }
        [DataMember]
        public bool? IsLuboilTypeDetailMissing { get; set; }
        [DataMember]
        public bool? IsMarpolTankDetailMissing { get; set; }
        [DataMember]
        public bool? IsPropellerDetailMissing { get; set; }
        [DataMember]
        public bool? IsVesselDesignParameterDetailMissing { get; set; }
    }
}
