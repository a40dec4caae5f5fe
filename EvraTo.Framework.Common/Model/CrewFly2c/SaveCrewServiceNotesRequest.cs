using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewFly2c
{
    [DataContract]
    public class SaveCrewServiceNotesRequest
    {
        [DataMember]
        public string NoteType { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
    }
}
