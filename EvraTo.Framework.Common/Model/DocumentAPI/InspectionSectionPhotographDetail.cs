/*
 * Describes one photograph entry of a section: VsdId, SdlId, SecId, a type description and an
 * IsRequired flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class InspectionSectionPhotographDetail
    {
        [DataMember]
        public string VsdId { get; set; }
        [DataMember]
        public string SdlId { get; set; }
        /// <summary>
        /// Not nullable, so it reads false when omitted.
        /// </summary>
        [DataMember]
        public bool IsRequired { get; set; }
        [DataMember]
        public string PhotographTypeDescription { get; set; }
        [DataMember]
        public string SecId { get; set; }
    }
}
