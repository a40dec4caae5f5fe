/*
 * Data contract summarising a client chart header by ClhId, description and company type.
 * IsDeleted is a plain bool, so an unset value reads as false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class ClientChartHeaderMain
    {
        [DataMember]
        public string AccountingCompanyType { get; set; }
        [DataMember]
        public string ChartDescription { get; set; }
        [DataMember]
        public string ClhId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
