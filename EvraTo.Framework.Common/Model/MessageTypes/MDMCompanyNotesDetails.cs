/*
 * Returns one company note with its identifier, text and user id. IsEditVisible reads as false
 * whenever the sender omits it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.MessageTypes
{
    [DataContract]
    public class MDMCompanyNotesDetails
    {
        [DataMember]
        public string NoteDescription { get; set; }
        [DataMember]
        public string NoteIdentifier { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public bool IsEditVisible { get; set; }
    }
}
