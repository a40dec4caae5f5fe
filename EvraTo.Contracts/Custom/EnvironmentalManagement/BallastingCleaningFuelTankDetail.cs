/*
 * Bundles a waste discharge record with its cleaning-tank entry, its oil record entry and the list
 * of ballast tanks involved, plus an auto-approval flag.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class BallastingCleaningFuelTankDetail
    {
        [DataMember]
        public WasteDischargeDetail WasteDischargeDetail { get; set; }
        /// <summary>
        /// The cleaning-tank entry reuses the InternalWasteDischarge shape.
        /// </summary>
        [DataMember]
        public InternalWasteDischarge CleaningTankDetail { get; set; }
        [DataMember]
        public OilRecord OilRecord { get; set; }
        [DataMember]
        public bool IsAutoApproved { get; set; }
        [DataMember]
        public List<BallastTankDetailResponse> BallastTankDetail { get; set; }
    }
}
