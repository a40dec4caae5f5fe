/*
 * Save request carrying a list of DocumentDetail records plus flags for audit logging and for
 * re-fetching after the save.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Document
{
    [DataContract]
    public class SaveDocumentRequest
    {
        [DataMember]
        public bool isAuditLog { get; set; }
        [DataMember]
        public bool refetchAfterSave { get; set; }
        [DataMember]
        public List<DocumentDetail> saveObject { get; set; }
    }
}
