using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    [DataContract]
    public class WorkingListParameters
    {
        [DataMember]
        public CrewWorkingListType DefaultTypeSelectionOnLoad { get; set; }

        /// <summary>
        /// Receives the type the user applied, or null when none was chosen.
        /// </summary>
        public Action<CrewWorkingListType?> OnApplyType { get; set; }
    }
}
