using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Replication;

namespace EvraTo.Framework.Common.Model.Common
{
    [DataContract]
    public class CorePagedRequest<T>
    {
        [DataMember]
        public SiteDetailsWithCompanyRequest RequestEntity { get; set; }
    }
}
