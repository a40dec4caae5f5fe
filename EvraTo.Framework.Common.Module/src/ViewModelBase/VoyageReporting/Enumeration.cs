using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting
{
    /// <summary>
    /// ConsumptionType keys equal their names, while the other two enums use GLAS codes.
    /// FuelCorrectionUnit codes are not in member order (403, 315, 316, 368), so map through
    /// KeyValue rather than integer value. ContainerConsumptionType codes run 389 to 391 in member
    /// order, and its Name values are the member names without spaces, unlike FuelCorrectionUnit's
    /// spaced display names.
    /// </summary>
    public static class Enumeration
    {
        /// <summary>
        /// Enumeration of fuel correction unit.
        /// </summary>
        public enum FuelCorrectionUnit
        {
            /// <summary>
            /// This is a static value for BOILER FLOWMETER.
            /// </summary>
            [EnumValueData(Name = "Boiler Flowmeter", KeyValue = "GLAS00000403")]
            BoilerFlowmeter,

            /// <summary>
            /// This is a static value for DRIVE UNIT FLOWMETER.
            /// </summary>
            [EnumValueData(Name = "Drive Unit Flowmeter", KeyValue = "GLAS00000315")]
            DriveUnitFlowmeter,

            /// <summary>
            /// This is a static value for KWH METER.
            /// </summary>
            [EnumValueData(Name = "KWH meter", KeyValue = "GLAS00000316")]
            KWHmeter,

            /// <summary>
            /// This is a static value for TANK SOUNDING.
            /// </summary>
            [EnumValueData(Name = "Tank Sounding", KeyValue = "GLAS00000368")]
            TankSounding
        }

        /// <summary>
        /// Enumeration of container consumption type.
        /// </summary>
        public enum ContainerConsumptionType
        {
            /// <summary>
            /// This is a static value for ReeferCounter.
            /// </summary>
            [EnumValueData(Name = "ReeferCounter", KeyValue = "GLAS00000389")]
            ReeferCounter,

            /// <summary>
            /// This is a static value for Readings.
            /// </summary>
            [EnumValueData(Name = "Readings", KeyValue = "GLAS00000390")]
            Readings,

            /// <summary>
            /// This is a static value for ShorePower.
            /// </summary>
            [EnumValueData(Name = "ShorePower", KeyValue = "GLAS00000391")]
            ShorePower
        }

        /// <summary>
        /// Enumeration of consumption type.
        /// </summary>
        public enum ConsumptionType
        {
            /// <summary>
            /// This is a static value for Container.
            /// </summary>
            [EnumValueData(Name = "Container", KeyValue = "Container")]
            Container,

            /// <summary>
            /// This is a static value for Reading.
            /// </summary>
            [EnumValueData(Name = "Reading", KeyValue = "Reading")]
            Reading
        }

    }
}
