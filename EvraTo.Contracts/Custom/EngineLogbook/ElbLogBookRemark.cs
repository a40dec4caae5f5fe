/*
 * Holds a remarks id with three separate remark texts: chief engineer, general and testing
 * remarks. Each is an independent string that may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EngineLogbook
{
    [DataContract]
    public class ElbLogBookRemark
    {
        [DataMember]
        public string LogBookRemarksId { get; set; }
        [DataMember]
        public string ChiefEngineerRemarks { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string TestingRemarks { get; set; }
    }
}
