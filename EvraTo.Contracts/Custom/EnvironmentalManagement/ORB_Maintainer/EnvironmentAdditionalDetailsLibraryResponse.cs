/*
 * Describes one additional detail attribute from the library, with its answer type, its active
 * flag and whether its mapping makes it mandatory.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.ORB_Maintainer
{
    [DataContract]
    public class EnvironmentAdditionalDetailsLibraryResponse
    {
        [DataMember]
        public string EadId { get; set; }
        [DataMember]
        public string AttributeName { get; set; }
        [DataMember]
        public string AttributeDescription { get; set; }
        [DataMember]
        public string EalIdAnswerType { get; set; }
        [DataMember]
        public string AnswerTypeName { get; set; }
        /// <summary>
        /// Defaults to false when unset, so an attribute shows as inactive unless this is set.
        /// </summary>
        [DataMember]
        public bool EadIsActive { get; set; }
        /// <summary>
        /// Also false by default, so an attribute is optional unless this is set.
        /// </summary>
        [DataMember]
        public bool EamIsMandatory { get; set; }
        [DataMember]
        public string EllId { get; set; }
    }
}
