/*
 * Groups vessel characteristics: nullable int engine and speed figures, two bool? UMS flags, a
 * byte? alcohol flag, a decimal? fuel figure and two ids.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.VesselCrewTabDetailTypes
{
    [DataContract]
    public class VesselCharacteristic
    {
        /// <summary>
        /// DailyFuelConsumption is int? and NewDailyFuelConsump is decimal?. Both are kept, and
        /// nothing here converts one into the other.
        /// </summary>
        [DataMember]
        public int? DailyFuelConsumption { get; set; }
        [DataMember]
        public int? EngineRpm { get; set; }
        [DataMember]
        public byte? IsAlcoholProhibited { get; set; }
        [DataMember]
        public int? MainEnginePower { get; set; }
        [DataMember]
        public int? NoOfEngines { get; set; }
        [DataMember]
        public int? ServiceSpeed { get; set; }
        [DataMember]
        public bool? Umsfitted { get; set; }
        [DataMember]
        public bool? UmsWorking { get; set; }
        [DataMember]
        public decimal? NewDailyFuelConsump { get; set; }
        [DataMember]
        public string MmcId { get; set; }
        [DataMember]
        public string EdtId { get; set; }
    }
}
