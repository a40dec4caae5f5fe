/*
 * Holds three TemplateCellPosition values that locate the period id, template id and column header
 * cells of a seniority rate file.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class SeniorityRateFile
    {
        [DataMember]
        public TemplateCellPosition PeriodId { get; set; }
        [DataMember]
        public TemplateCellPosition TemplateId { get; set; }
        [DataMember]
        public TemplateCellPosition ColumnHeader { get; set; }
    }
}
