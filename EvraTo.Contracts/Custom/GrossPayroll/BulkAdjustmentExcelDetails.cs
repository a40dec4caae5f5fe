/*
 * One crew row for a bulk adjustment. It holds PpcId, crew id and PCN, full name, rank description
 * and short code, status id, PphId, an error message and an exclusion flag. IsCrewExcluded reads
 * false when not sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class BulkAdjustmentExcelDetails
    {
        [DataMember]
        public string PpcId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewPCN { get; set; }
        [DataMember]
        public string CrewFullName { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string CrewStatusId { get; set; }
        [DataMember]
        public string ErrorMessage { get; set; }
        [DataMember]
        public string PphId { get; set; }
        [DataMember]
        public bool IsCrewExcluded { get; set; }
    }
}
