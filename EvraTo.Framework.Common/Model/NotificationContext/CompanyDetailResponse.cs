/*
 * Serializable response carrying one company identifier string, CmpId, as a data member.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.NotificationContext
{
    [DataContract]
    public class CompanyDetailResponse
    {
        [DataMember]
        public string CmpId { get; set; }
    }
}
