/*
 * Carries a whole file in memory as a byte array, together with its name, type, EttId and version
 * string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class DocManFileDetails
    {
        /// <summary>
        /// Holds the full content, so the serialized size grows with the file.
        /// </summary>
        [DataMember]
        public byte[] File { get; set; }
        [DataMember]
        public string Filename { get; set; }
        [DataMember]
        public string Filetype { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string Version { get; set; }
    }
}
