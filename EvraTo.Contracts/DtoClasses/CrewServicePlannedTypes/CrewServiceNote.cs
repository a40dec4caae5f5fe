/*
 * One note attached to a planned service: free text plus an integer NoteType code.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.CrewServicePlannedTypes
{
    [DataContract]
    public class CrewServiceNote
    {
        [DataMember]
        public string Note { get; set; }
        [DataMember]
        public int NoteType { get; set; }
    }
}
