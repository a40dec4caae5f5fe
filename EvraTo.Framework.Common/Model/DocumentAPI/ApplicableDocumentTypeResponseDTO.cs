/*
 * Two flags that say whether the expiry date and the issue date are mandatory; each reads false
 * when not sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class ApplicableDocumentTypeResponseDTO
    {
        [DataMember]
        public bool IsExpiryDateMandatory { get; set; }
        [DataMember]
        public bool IsIssueDateMandatory { get; set; }
    }
}
