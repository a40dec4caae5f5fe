using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    /// <summary>
    /// The types that a <see cref="SEEMPVoyageDetail"/> record nests.
    /// </summary>
    public static class SEEMPVoyageDetailTypes
    {
        /// <summary>
        /// The position-list entry (charter and ports) a SEEMP voyage row belongs to.
        /// </summary>
        [DataContract]
        public class Poslist
        {
            [DataMember]
            public string ChtChartererRef { get; set; }
            [DataMember]
            public string FromPortName { get; set; }
            [DataMember]
            public string ToPortName { get; set; }
            [DataMember]
            public string ChtCompany { get; set; }
            [DataMember]
            public string ChtVessel { get; set; }
            [DataMember]
            public string ChtType { get; set; }
            [DataMember]
            public string ChtNumber { get; set; }
            [DataMember]
            public int? ChtVoyage { get; set; }
        }
    }
}
