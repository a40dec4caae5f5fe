/*
 * Identifies a rate detail by IsrId and Rowguid, with an optional ScheduleRateType. Rowguid is a
 * non-nullable Guid, so it is always sent.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.DataServices.Shared.Contracts.FormsEditors
{
    [DataContract]
    public class InvSchRateDetReq
    {
        [DataMember]
        public string IsrId { get; set; }
        [DataMember]
        public System.Guid Rowguid { get; set; }
        [DataMember]
        public ScheduleRateType? ScheduleRateType { get; set; }
    }
}
