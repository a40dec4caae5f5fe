/*
 * Names a company's invoice rate schedule and gives its validity window as BeginDate and EndDate.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class InvoiceRateScheduleMain
    {
        [DataMember]
        public string IsrId { get; set; }
        /// <summary>
        /// Both dates are non-nullable and unchecked. An omitted one reads as DateTime.MinValue,
        /// and nothing checks that BeginDate is not after EndDate.
        /// </summary>
        [DataMember]
        public DateTime BeginDate { get; set; }
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public string ScheduleName { get; set; }
        [DataMember]
        public int Attribute { get; set; }
        [DataMember]
        public string CoyId { get; set; }
    }
}
