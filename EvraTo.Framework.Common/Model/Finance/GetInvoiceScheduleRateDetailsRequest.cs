/*
 * Serializable request pairing an invoice schedule rate id with a ScheduleRateType; if the rate
 * type is omitted, it keeps the enum's default value 0.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GetInvoiceScheduleRateDetailsRequest
    {
        [DataMember]
        public string InvoiceScheduleRateId { get; set; }
        [DataMember]
        public ScheduleRateType ScheduleRateType { get; set; }
    }
}
