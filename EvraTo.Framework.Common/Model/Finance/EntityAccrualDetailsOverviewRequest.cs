/*
 * Requests an accrual details overview for one company and user. The kind of accrual is chosen
 * from the AccrualTypes enum.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class EntityAccrualDetailsOverviewRequest
    {
        [DataMember]
        public AccrualTypes AccrualType { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string UserIdentifier { get; set; }
    }
}
