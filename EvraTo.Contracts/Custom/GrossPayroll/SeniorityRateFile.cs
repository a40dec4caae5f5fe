using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class SeniorityRateFile
    {
        [DataMember]
        public string PeriodId { get; set; }
        [DataMember]
        public string TemplateId { get; set; }
        [DataMember]
        public string ColumnHeader { get; set; }
    }
}
