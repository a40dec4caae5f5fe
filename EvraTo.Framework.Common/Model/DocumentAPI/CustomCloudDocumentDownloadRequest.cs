/*
 * Download request that names a document by Identifier, with a DocumentCategory enum value and a
 * ByPassException flag.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class CustomCloudDocumentDownloadRequest
    {
        [DataMember]
        public string Identifier { get; set; }
        /// <summary>
        /// Not nullable, so it reads false when omitted.
        /// </summary>
        [DataMember]
        public bool ByPassException { get; set; }
        [DataMember]
        public DocumentCategory DocumentCategory { get; set; }
    }
}
