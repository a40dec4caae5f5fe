/*
 * One entry in a list of exported or imported files, with type, name, date, company and order, any
 * error text and a RowColor string.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class FilesExportedImportedResponse
    {
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string Filename { get; set; }
        [DataMember]
        public DateTime? FileDate { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string Error { get; set; }
        [DataMember]
        public string RowColor { get; set; }
    }
}
