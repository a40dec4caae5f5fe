/*
 * Data contract holding one AccId string for a ChartHeader property.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.ChartHeaderTypes
{
    [DataContract]
    public class AccGroupRecharge
    {
        [DataMember]
        public string AccId { get; set; }
    }
}
