/*
 * Response with a single int DocumentCount, which is zero when not supplied.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class DocumentStatusResponse
    {
        [DataMember]
        public int DocumentCount { get; set; }
    }
}
