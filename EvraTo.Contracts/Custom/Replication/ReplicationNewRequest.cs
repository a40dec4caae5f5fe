/*
 * Starts a request of the given ExportImportRequestType for one site; RegeneratePackagesInfo is a
 * list that may be null when not sent, so a receiver checks it before iterating.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.Model.DataTransferObjects.Common;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class ReplicationNewRequest
    {
        [DataMember]
        public ExportImportRequestType RequestTypeId { get; set; }
        [DataMember]
        public int SiteId { get; set; }
        [DataMember]
        public List<RegenerateRequestPackagesInfo> RegeneratePackagesInfo { get; set; }
    }
}
