/*
 * Describes one generated transfer file: when it was generated, an id, the file type, an error
 * flag and a pay run number.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class TransferFileData
    {
        /// <summary>
        /// Member names are lower camel case and go on the wire exactly as written.
        /// </summary>
        [DataMember]
        public DateTime generatedOn { get; set; }
        [DataMember]
        public string epxId { get; set; }
        [DataMember]
        public string fileType { get; set; }
        [DataMember]
        public bool isError { get; set; }
        [DataMember]
        public string payRunNo { get; set; }
    }
}
