/*
 * Returns one transaction header row linking a PpcId to its SetId, CcdId and CrwId, with its
 * status in PalIdStatus.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollPeriodTranHeaderResponse
    {
        [DataMember]
        public string PpcId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string CcdId { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string PalIdStatus { get; set; }
    }
}
