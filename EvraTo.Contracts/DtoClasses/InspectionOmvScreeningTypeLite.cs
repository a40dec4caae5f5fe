/*
 * Pairs a screening type id with its text; both strings stay null unless set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class InspectionOmvScreeningTypeLite
    {
        [DataMember]
        public string ScreeningType { get; set; }
        [DataMember]
        public string ScreeningTypeId { get; set; }
    }
}
