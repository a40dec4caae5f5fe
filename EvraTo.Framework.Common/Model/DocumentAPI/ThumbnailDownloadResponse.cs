/*
 * Response that holds thumbnail content as one byte array, which is null when absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class ThumbnailDownloadResponse
    {
        [DataMember]
        public byte[] DocumentBytes { get; set; }
    }
}
