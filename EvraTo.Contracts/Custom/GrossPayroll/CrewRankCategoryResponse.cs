/*
 * Response pairing a CcaId string with an IsOfficer flag, which defaults to false if omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewRankCategoryResponse
    {
        [DataMember]
        public bool IsOfficer { get; set; }
            [DataMember]
        public string CcaId { get; set; }
}
}
