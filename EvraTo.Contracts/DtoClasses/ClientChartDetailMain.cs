/*
 * Flat data contract for one client chart line: its CldId, a ClhId string also found on
 * ClientChartHeaderMain, an account number, a parent account number and a description.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class ClientChartDetailMain
    {
        [DataMember]
        public string AccountDescription { get; set; }
        /// <summary>
        /// ChartLevel and SequenceNumber are nullable, so null means unset rather than zero;
        /// Posting is a string, not a flag.
        /// </summary>
        [DataMember]
        public int? ChartLevel { get; set; }
        [DataMember]
        public string CldClientAccNo { get; set; }
        [DataMember]
        public string CldId { get; set; }
        [DataMember]
        public string ClhId { get; set; }
        [DataMember]
        public string ParentAccountNumber { get; set; }
        [DataMember]
        public string Posting { get; set; }
        [DataMember]
        public int? SequenceNumber { get; set; }
    }
}
