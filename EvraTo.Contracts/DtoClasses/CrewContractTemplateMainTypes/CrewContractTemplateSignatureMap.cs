/*
 * Places one signature box on a template page: SignerType, Page, and an integer X, Y, Width and
 * Height. A second set of the same four measures is held as doubles under the HelloSign names.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.CrewContractTemplateMainTypes
{
    [DataContract]
    public class CrewContractTemplateSignatureMap
    {
        [DataMember]
        public string TemplateSignatureMapId { get; set; }
        [DataMember]
        public string TemplateId { get; set; }
        [DataMember]
        public int SignerType { get; set; }
        [DataMember]
        public int Page { get; set; }
        [DataMember]
        public int X { get; set; }
        [DataMember]
        public int Y { get; set; }
        [DataMember]
        public int Width { get; set; }
        [DataMember]
        public int Height { get; set; }
        /// <summary>
        /// The double set is separate from the integer set, and nothing here converts between them.
        /// </summary>
        [DataMember]
        public double HelloSignX { get; set; }
        [DataMember]
        public double HelloSignY { get; set; }
        [DataMember]
        public double HelloSignWidth { get; set; }
        [DataMember]
        public double HelloSignHeight { get; set; }
        [DataMember]
        public bool IsCancelled { get; set; }
    }
}
