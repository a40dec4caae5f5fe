/*
 * Three berth detail types, values 0 to 2, each with a key one higher than its value; for example
 * Slot is 2 with key 3.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum MPDBerthDetailType : int
    {
        [DataAttributes.EnumValueData(Name = "BerthToSolve", KeyValue = "1")]
        BerthToSolve = 0,

        [DataAttributes.EnumValueData(Name = "CriticalBerth", KeyValue = "2")]
        CriticalBerth = 1,

        [DataAttributes.EnumValueData(Name = "Slot", KeyValue = "3")]
        Slot = 2,
    }
}
