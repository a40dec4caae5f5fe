/*
 * Holds five TemplateCellPosition values, one each for the vessel id, client id, period id,
 * version and column header; despite the names, none of these members holds an id value itself.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class EarningDeductionTemplate
    {
        [DataMember]
        public TemplateCellPosition VesselId { get; set; }
        [DataMember]
        public TemplateCellPosition ClientId { get; set; }
        [DataMember]
        public TemplateCellPosition PeriodId { get; set; }
        [DataMember]
        public TemplateCellPosition Version { get; set; }
        [DataMember]
        public TemplateCellPosition ColumnHeader { get; set; }
    }
}
