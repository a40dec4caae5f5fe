/*
 * Names units of measure; members tagged with EnumValueData carry a display name and key value,
 * while the untagged ones carry neither.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum MeasurementUnit
    {
        [EnumValueData(Name = "mt", KeyValue = "Tonne")]
        MetricTonne = 0,

        [EnumValueData(Name = "Litre", KeyValue = "Ltr")]
        Litre = 1, 

        [EnumValueData(Name = "Service", KeyValue = "serv")]
        Service = 2,

        [EnumValueData(Name = "m3", KeyValue = "m3")]
        CubicMeter = 3,

        [EnumValueData(Name = "Nos", KeyValue = "Nos")]
        Numbers = 4,

        [EnumValueData(Name = "bbl", KeyValue = "BBL")]
        Barrel = 5,
        /// <summary>
        /// Barrels, LITR and the members from Mt onward have no attribute, so a lookup of name or
        /// key finds nothing for them.
        /// </summary>
        Barrels = 6,
        LITR = 7,
        /// <summary>
        /// M3 and MT are aliases that share the values 3 and 0 with CubicMeter and MetricTonne.
        /// </summary>
        [EnumValueData(Name = "m3", KeyValue = "m3")]
        M3 = CubicMeter,
        [EnumValueData(Name = "mt", KeyValue = "Tonne")]
        MT = MetricTonne,
        /// <summary>
        /// Mt is a separate value from MT; 8 and 9 are skipped.
        /// </summary>
        Mt = 10,
        Mtcbm = 11,
        RunningHour = 12,
    }
}
