/*
 * Filter for listing requests by number, status and type; each criterion is nullable, so a null
 * one is left unset.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Replication;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class ReplicationRequestListRequest
    {
        [DataMember]
        public int? RequestNo { get; set; }
        [DataMember]
        public ExportImportRequestStatus? RequestStatusId { get; set; }
        [DataMember]
        public ExportImportRequestType? RequestTypeId { get; set; }
    }
}
