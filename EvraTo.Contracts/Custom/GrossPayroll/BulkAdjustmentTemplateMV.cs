using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class BulkAdjustmentTemplateMV
    {
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string PeriodId { get; set; }
        [DataMember]
        public string TemplateId { get; set; }
        [DataMember]
        public string ColumnHeader { get; set; }
    }
}
