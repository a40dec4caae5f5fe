/*
 * Pairs a Stream with a file name. This class neither opens nor disposes the stream, so the code
 * that sets it still owns it.
 */
using System.IO;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class CloudDocumentData
    {
        [DataMember]
        public Stream DocumentByteStream { get; set; }
        [DataMember]
        public string FileName { get; set; }
    }
}
