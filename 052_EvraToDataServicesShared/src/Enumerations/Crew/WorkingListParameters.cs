using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    [DataContract]
    public class WorkingListParameters
    {
        [DataMember]
        public CrewWorkingListType DefaultTypeSelectionOnLoad { get; set; }
    }
}
