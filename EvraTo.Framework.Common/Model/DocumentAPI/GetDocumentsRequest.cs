/*
 * Document query by company id, metadata id and ViXId, with an int DocumentStatus that is zero
 * when not sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class GetDocumentsRequest
    {
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public int DocumentStatus { get; set; }
        [DataMember]
        public string DocumentMetaDataId { get; set; }
        [DataMember]
        public string ViXId { get; set; }
    }
}
