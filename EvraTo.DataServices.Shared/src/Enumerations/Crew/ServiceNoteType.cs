using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Service Note Type enum. Keys are the member's number plus one, except for OnBoardNote and
    /// CrewServicePlanning: they are the on-board and planning notes again and carry the keys of
    /// Onboard ("1") and Planning ("2").
    /// </summary>
    public enum ServiceNoteType
    {
        /// <summary>
        /// Onboard Note
        /// </summary>
        [EnumValueData(Name = "Onboard", KeyValue = "1")]
        Onboard = 0,

        /// <summary>
        /// Planning Note
        /// </summary>
        [EnumValueData(Name = "Planning", KeyValue = "2")]
        Planning = 1,

        [EnumValueData(KeyValue = "3")]
        BroadCastNote = 2,

        [EnumValueData(KeyValue = "2")]
        CrewServicePlanning = 3,

        [EnumValueData(KeyValue = "5")]
        Mobilisation = 4,

        [EnumValueData(KeyValue = "1")]
        OnBoardNote = 5,

        [EnumValueData(KeyValue = "7")]
        PayOffReason = 6,
    }
}
