/*
 * Vessel types tagged with a display Name and a one- or two-letter key. The integers are implicit,
 * 0 to 13 in declaration order, so they follow position and not the key. Two-letter keys begin
 * with D or T, like the one-letter keys D and T, but nothing in the enum links them.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum VesselGenericType
    {
        [EnumValueData(Name = "Dry Cargo Vessels", KeyValue = "D")]
        DryCargoVessels,

        [EnumValueData(Name = "Mini Bulk Carrier", KeyValue = "DB")]
        MiniBulkCarrier,

        [EnumValueData(Name = "Container Vessels", KeyValue = "DC")]
        ContainerVessels,

        [EnumValueData(Name = "Multipurpose Vessels", KeyValue = "DM")]
        MultipurposeVessels,

        [EnumValueData(Name = "Offshore", KeyValue = "DO")]
        Offshore,

        [EnumValueData(Name = "Self Unloading Bulk", KeyValue = "DS")]
        SelfUnloadingBulk,

        [EnumValueData(Name = "Other Vessels", KeyValue = "DU")]
        OtherVessels,

        [EnumValueData(Name = "Work Vessels", KeyValue = "DW")]
        WorkVessels,

        [EnumValueData(Name = "Passenger", KeyValue = "P")]
        Passenger,

        [EnumValueData(Name = "Tanker", KeyValue = "T")]
        Tanker,

        [EnumValueData(Name = "Chemical Tankers", KeyValue = "TC")]
        ChemicalTankers,

        [EnumValueData(Name = "Gas Carrier", KeyValue = "TG")]
        GasCarrier,

        [EnumValueData(Name = "VLCC/ULCC", KeyValue = "TV")]
        VLCCandULCC,

        [EnumValueData(Name = "Wet Vessels", KeyValue = "W")]
        WetVessels,
        /// <summary>
        /// An alias: OffShore is set to Offshore's integer 4 and carries the same Name and key, so
        /// both spellings parse to one value, but turning 4 back into a name may give either
        /// spelling.
        /// </summary>
        [EnumValueData(Name = "Offshore", KeyValue = "DO")]
        OffShore = Offshore,

    }


}
