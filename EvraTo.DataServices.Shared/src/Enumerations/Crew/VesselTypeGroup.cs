/*
 * Vessel type groups: the first 17 carry a display Name and a key made of a fixed prefix and a
 * number, and the rest carry neither. Integers run without a gap from 0 to 45, implicit up to
 * Office at 16 and explicit from AlcCarrier at 17, so the two blocks depend on each other's size.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum VesselTypeGroup
    {
        /// <summary>
        /// Integer 0 with key number 01. The key numbers skip 05 and 14, so integer and key number
        /// drift apart, for example Office is 16 against 19.
        /// </summary>
        [EnumValueData(Name = "Bulker", KeyValue = "VSHP00000001")]
        Bulker,

        [EnumValueData(Name = "Combination", KeyValue = "VSHP00000002")]
        Combination,

        [EnumValueData(Name = "Container", KeyValue = "VSHP00000003")]
        Container,

        [EnumValueData(Name = "DryCargo", KeyValue = "VSHP00000004")]
        DryCargo,

        [EnumValueData(Name = "Offshore & Specialist", KeyValue = "VSHP00000006")]
        OffshoreSpecialist,

        [EnumValueData(Name = "Passenger", KeyValue = "VSHP00000007")]
        Passenger,

        [EnumValueData(Name = "Reefer", KeyValue = "VSHP00000008")]
        Reefer,

        [EnumValueData(Name = "RoRo", KeyValue = "VSHP00000009")]
        RoRo,

        [EnumValueData(Name = "TankerOil", KeyValue = "VSHP00000010")]
        TankerOil,

        [EnumValueData(Name = "ChemicalCarrier", KeyValue = "VSHP00000011")]
        ChemicalCarrier,

        [EnumValueData(Name = "LPG", KeyValue = "VSHP00000012")]
        LPG,

        [EnumValueData(Name = "LNG", KeyValue = "VSHP00000013")]
        LNG,

        [EnumValueData(Name = "GeneralCargo", KeyValue = "VSHP00000015")]
        GeneralCargo,

        [EnumValueData(Name = "Special Purpose Vessels", KeyValue = "VSHP00000016")]
        SpecialPurposeVessel,

        [EnumValueData(Name = "Gas Tankers", KeyValue = "VSHP00000017")]
        GasTanker,

        [EnumValueData(Name = "Tanker", KeyValue = "VSHP00000018")]
        Tanker,

        /// <summary>
        /// Office takes the implicit value 16. Adding a member anywhere above it would make Office
        /// 17, silently sharing that value with AlcCarrier, since duplicate enum values compile.
        /// </summary>
        [EnumValueData(Name = "Office", KeyValue = "VSHP00000019")]
        Office,
        /// <summary>
        /// From here on no member carries EnumValueData, so these have no Name or key. Look-alikes
        /// such as BULKCARRIER, _Bulk_Carrier and Bulker hold distinct integers and never compare
        /// equal.
        /// </summary>
        AlcCarrier = 17,
        AlcFloatingStorageUnit = 18,
        BULKCARRIER = 19,
        CableLayer = 20,
        CarCarrier = 21,
        Chemical = 22,
        ContainerShip = 23,
        Ferry = 24,
        LiquidNaturalGasTanker = 25,
        LiquidPropaneGasTanker = 26,
        MultiPurpose = 27,
        OffShoreSupportVessel = 28,
        OffshoreService = 29,
        OilTanker = 30,
        ProductTanker = 31,
        SupplyVessel = 32,
        Tug = 33,
        TugBoat = 34,
        Unknown = 35,
        _Bulk_Carrier = 36,
        _Cement_Carrier = 37,
        _Chemical_Tanker = 38,
        _Container_Vessel = 39,
        _Heavy_Lift_Cargo_Vessel = 40,
        _Jackup = 41,
        _LNG_Carrier = 42,
        _OffShore_Vessel = 43,
        _Oil_Tanker = 44,
        _Product_Tanker = 45,

    }


}
