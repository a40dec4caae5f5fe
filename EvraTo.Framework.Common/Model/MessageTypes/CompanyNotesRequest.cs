/*
 * Sends a company's note in one request, by company id, note identifier and text.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.MessageTypes
{
    [DataContract]
    public class CompanyNotesRequest
    {
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string NoteIdentifier { get; set; }
        /// <summary>
        /// This exact name is the serialized name, so keep its spelling.
        /// </summary>
        [DataMember]
        public string NotesDescrption { get; set; }
    }
}
