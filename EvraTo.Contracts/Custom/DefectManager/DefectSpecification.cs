/*
 * Carries a description and two identifiers as a serializable data contract, with no logic of its
 * own.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class DefectSpecification
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string DwjId { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        /// <summary>
        /// Defaults to false when not sent.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
