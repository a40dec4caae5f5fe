/*
 * Carries only a company id for a credit control request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request
{
    [DataContract]
    public class CreditControlRequestDetails
    {
        [DataMember]
        public string CompanyId { get; set; }
    }
}
