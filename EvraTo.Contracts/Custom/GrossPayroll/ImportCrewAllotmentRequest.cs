/*
 * Request to import allotments for one payroll period, client, vessel and currency. It carries a
 * FileIdentifier and two separate lists, one of PayrollCrewAllotmentDetails and one of
 * PayrollCrewAllotmentPaymentCardDetails, and nothing in this type links an entry in one list to
 * an entry in the other.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ImportCrewAllotmentRequest
    {
        [DataMember]
        public List<PayrollCrewAllotmentDetails> CrewAllotmentDetailList { get; set; }
        [DataMember]
        public List<PayrollCrewAllotmentPaymentCardDetails> CrewAllotmentPaymentCardDetailsList { get; set; }
        [DataMember]
        public string PayrollPeriodId { get; set; }
        [DataMember]
        public string FileIdentifier { get; set; }
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
