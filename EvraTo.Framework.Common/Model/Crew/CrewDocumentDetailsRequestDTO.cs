/*
 * Request data contract carrying an identifier, user id, old and new file names and the file
 * bytes.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewDocumentDetailsRequestDTO
    {
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string OldFileName { get; set; }
        [DataMember]
        public string NewFileName { get; set; }
        /// <summary>
        /// The whole content sits in one array; DataContractSerializer writes byte arrays as base64
        /// text, so every three bytes become four characters, e.g. 3,000 bytes become 4,000
        /// characters.
        /// </summary>
        [DataMember]
        public byte[] ByteStream { get; set; }
    }
}
