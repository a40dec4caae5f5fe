/*
 * Pairs a unit of measure description string with its id string, both data members.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class UnitOfMeasureMain
    {
        [DataMember]
        public string UnitOfMeasureDesciption { get; set; }
        [DataMember]
        public string UnitOfMeasureId { get; set; }
    }
}
