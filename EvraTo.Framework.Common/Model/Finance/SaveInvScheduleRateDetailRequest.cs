/*
 * Wraps one InvoiceScheduleRateDetailsMain to save, with IsNewScheduleRateDetail telling a new
 * detail from an existing one; a missing flag reads as false.
 */
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SaveInvScheduleRateDetailRequest
    {
        [DataMember]
        public bool IsNewScheduleRateDetail { get; set; }
        [DataMember]
        public InvoiceScheduleRateDetailsMain ScheduleRateDetail { get; set; }
    }
}
