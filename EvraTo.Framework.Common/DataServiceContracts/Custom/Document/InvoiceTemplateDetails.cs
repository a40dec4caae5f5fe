/*
 * Holds one invoice template layout: header and body text, four footer text slots paired with four
 * VftId slots, flags, and a logo image. VTT_ID and VttId are separate members and serialize as two
 * distinct fields.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Document
{
    [DataContract]
    public class InvoiceTemplateDetails
    {
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string Company { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string VTT_ID { get; set; }
        [DataMember]
        public string VftId1 { get; set; }
        [DataMember]
        public string VftId2 { get; set; }
        [DataMember]
        public string VftId3 { get; set; }
        [DataMember]
        public string VftId4 { get; set; }
        [DataMember]
        public string VtdAdditionalDetail { get; set; }
        [DataMember]
        public string VtdFooterText1 { get; set; }
        [DataMember]
        public string VtdFooterText2 { get; set; }
        [DataMember]
        public string VtdFooterText3 { get; set; }
        [DataMember]
        public string VtdFooterText4 { get; set; }
        /// <summary>
        /// Despite its name, VtdHeaderDescription is a bool flag, not text.
        /// </summary>
        [DataMember]
        public bool VtdHeaderDescription { get; set; }
        [DataMember]
        public string VtdHeaderText { get; set; }
        [DataMember]
        public string VtdId { get; set; }
        [DataMember]
        public bool VtdInitial { get; set; }
        [DataMember]
        public string VtdTemplateName { get; set; }
        [DataMember]
        public string VtdText { get; set; }
        [DataMember]
        public string VttId { get; set; }
        /// <summary>
        /// Logo bytes travel inline. DataContractSerializer writes a byte array as base64, so a
        /// large image grows the message by about a third.
        /// </summary>
        [DataMember]
        public byte[] VttLogo { get; set; }
    }
}
