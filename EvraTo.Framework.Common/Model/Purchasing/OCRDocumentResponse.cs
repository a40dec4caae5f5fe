/*
 * Response contract with a success flag, a message and a list of untyped document detail objects.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class OCRDocumentResponse
    {
        /// <summary>
        /// Typed as object, so the serializer must know each runtime type in the list.
        /// </summary>
        [DataMember]
        public List<object> DocumentDetails { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public bool IsSuccess { get; set; }
    }
}
