/*
 * Vessel status codes whose integers run from 0 to 8 by position, each with a two-digit KeyValue
 * one higher, so InManagement is 0 with 01 and MotoMocoOffices is 8 with 09.
 */
#pragma warning disable S1192 // String literals should not be duplicated

using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum VesselStatusId
    {
        [EnumValueData(Name = "In Management", KeyValue = "01")] InManagement,
        [EnumValueData(Name = "Leaving Management", KeyValue = "02")] LeavingManagement,
        [EnumValueData(Name = "Left Management", KeyValue = "03")] LeftManagement,
        [EnumValueData(Name = "New Business", KeyValue = "04")] NewBusiness,
        [EnumValueData(Name = "New Building", KeyValue = "05")] NewBuilding,
        [EnumValueData(Name = "Entering Management", KeyValue = "06")] EnteringManagement,
        [EnumValueData(Name = "Deleted", KeyValue = "07")] Deleted,
        [EnumValueData(Name = "Fairplay", KeyValue = "08")] Fairplay,
        [EnumValueData(Name = "MOTO & MOCO offices", KeyValue = "09")] MotoMocoOffices,
        /// <summary>
        /// Out continues the sequence at 9 and has no attribute, so it has neither a Name nor a
        /// KeyValue.
        /// </summary>
        Out = 9,
    }
}
