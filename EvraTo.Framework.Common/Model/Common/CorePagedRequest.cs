using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared;

namespace EvraTo.Framework.Common.Model.Common
{
    [DataContract]
    public class CorePagedRequest<T>
    {
        [DataMember]
        public SiteDetailsWithCompanyRequest RequestEntity { get; set; }
    }
}
