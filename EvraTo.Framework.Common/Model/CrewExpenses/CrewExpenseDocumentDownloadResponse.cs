/*
 * Returns an expense document as a stream plus file name; the class does not dispose the stream,
 * so whoever reads it must.
 */
using System.IO;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewExpenses
{
    [DataContract]
    public class CrewExpenseDocumentDownloadResponse
    {
        [DataMember]
        public Stream ByteStream { get; set; }
        [DataMember]
        public string FileName { get; set; }
    }
}
