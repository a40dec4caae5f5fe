using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Service Note Type enum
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
        BroadCastNote = 2,
        CrewServicePlanning = 3,
        Mobilisation = 4,
        OnBoardNote = 5,
        PayOffReason = 6,
    }
}
