/*
 * Describes an eform template for transfer as a data contract, with its ids, type, interval,
 * status flags, content and counts. The template body can travel as raw bytes in
 * TemplateByteStream and as text in TemplateHtmlContent. Nothing here converts one into the other.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class EformTemplate
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string EformTemplateId { get; set; }
        [DataMember]
        public string FormName { get; set; }
        [DataMember]
        public bool IsActiveSs2 { get; set; }
        [DataMember]
        public string KeyField { get; set; }
        /// <summary>
        /// DataContractSerializer writes a byte array as base64 text, so the payload grows by about
        /// a third; for example, 3,000 bytes become 4,000 characters.
        /// </summary>
        [DataMember]
        public byte[] TemplateByteStream { get; set; }
        [DataMember]
        public string Version { get; set; }
        [DataMember]
        public string EformTypeDescription { get; set; }
        [DataMember]
        public string EformTypeId { get; set; }
        [DataMember]
        public string Interval { get; set; }
        [DataMember]
        public string EformType { get; set; }
        [DataMember]
        public bool? IsActive { get; set; }
        /// <summary>
        /// IsDeprecated is non-nullable while IsActive is bool?, so a template whose IsActive is
        /// null still reports IsDeprecated as false by default.
        /// </summary>
        [DataMember]
        public bool IsDeprecated { get; set; }
        [DataMember]
        public string TemplateHtmlContent { get; set; }
        [DataMember]
        public bool? EtpIsMandatory { get; set; }
        [DataMember]
        public bool? IsApplicableToAllVessel { get; set; }
        [DataMember]
        public string FormGroupDesc { get; set; }
        [DataMember]
        public int FormGroupCount { get; set; }
        [DataMember]
        public int MappedVesselCount { get; set; }
        [DataMember]
        public string VlkIdDataSource { get; set; }
    }
}
