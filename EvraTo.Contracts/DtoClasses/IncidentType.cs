/*
 * Serializable description of one incident type, with its id, text, an equipment flag and a nested
 * set of question flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class IncidentType
    {
        [DataMember]
        public string ImdId { get; set; }
        /// <summary>
        /// Null unless the sender supplies the nested flag object, so readers should check it
        /// before reading its flags.
        /// </summary>
        [DataMember]
        public IncidentTypeAttributes Attributes { get; set; }
        /// <summary>
        /// Plain bool, false when unset.
        /// </summary>
        [DataMember]
        public bool ImdEuipRequired { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
}
