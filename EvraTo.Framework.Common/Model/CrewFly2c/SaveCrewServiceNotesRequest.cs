/*
 * Carries Notes text for a ServiceId with a NoteType. NoteType is a ServiceNoteType enum that the
 * serializer writes by member name, so both ends need matching enum members.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Framework.Common.Model.CrewFly2c
{
    [DataContract]
    public class SaveCrewServiceNotesRequest
    {
        [DataMember]
        public ServiceNoteType NoteType { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
    }
}
