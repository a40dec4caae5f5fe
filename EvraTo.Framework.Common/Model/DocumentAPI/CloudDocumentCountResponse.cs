/*
 * Response carrying one EttId string, which is null when absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class CloudDocumentCountResponse
    {
        [DataMember]
        public string EttId { get; set; }
    }
}
