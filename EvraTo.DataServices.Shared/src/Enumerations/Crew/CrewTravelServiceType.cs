/*
 * Travel service types numbered 1 to 4, each key being its value as a string. With no member at 0,
 * a default or unset value matches none of them.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum CrewTravelServiceType : int
    {
        [DataAttributes.EnumValueData(Name = "None", KeyValue = "1")]
        None = 1,

        [DataAttributes.EnumValueData(Name = "Service", KeyValue = "2")]
        Service = 2,

        [DataAttributes.EnumValueData(Name = "Vessel", KeyValue = "3")]
        Vessel = 3,

        [DataAttributes.EnumValueData(Name = "Client", KeyValue = "4")]
        Client = 4,
    }     
}
