/*
 * Four vessel groups, each with a single-letter Name. Keys run 1 to 4 while the implicit integers
 * run 0 to 3, so each key is one above its integer and the default, Cargo, has key "1".
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum VesselGenGroupType
    {
        [EnumValueData(Name = "C", KeyValue = "1")]
        Cargo,

        [EnumValueData(Name = "P", KeyValue = "2")]
        Passenger,

        [EnumValueData(Name = "O", KeyValue = "3")]
        Offshore,

        [EnumValueData(Name = "T", KeyValue = "4")]
        Tanker

    }


}
