/*
 * Summarizes a client's vessel payroll setup: client, pay period, status and payscale type, plus
 * counts of assigned payscales, expired payscales and payscales missing a CBA.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class VesselPayrollClientDetails
    {
        [DataMember]
        public string ClientDescription { get; set; }
        [DataMember]
        public string PayPeriodName { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string PayScaleType { get; set; }
        /// <summary>
        /// The three counts are plain ints that default to 0, and nothing here ties the expired or
        /// CBA-missing counts to the assigned count.
        /// </summary>
        [DataMember]
        public int PayscalesAssignedCount { get; set; }
        [DataMember]
        public int ExpiredPayscalesCount { get; set; }
        [DataMember]
        public int PayscalesWithCBAMissingCount { get; set; }
    }
}
