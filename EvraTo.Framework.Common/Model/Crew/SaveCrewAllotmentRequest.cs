/*
 * Request wrapping one CrewAllotmentDetails with a priority-reorder flag. The flag reads as false
 * when the sender omits it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class SaveCrewAllotmentRequest
    {
        [DataMember]
        public CrewAllotmentDetails AllotmentDetails { get; set; }
        [DataMember]
        public bool IsPriorityReorder { get; set; }
    }
}
