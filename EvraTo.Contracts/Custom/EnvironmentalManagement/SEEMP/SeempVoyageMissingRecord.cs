/*
 * Bundles a list of SEEMPVoyageDetail rows with a list of field descriptors, a boolean Status, a
 * status code and the SphId of the entry; both lists are null unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP
{
    [DataContract]
    public class SeempVoyageMissingRecord
    {
        [DataMember]
        public List<SEEMPVoyageDetail> MissingVoyageData { get; set; }
        [DataMember]
        public bool Status { get; set; }
        [DataMember]
        public List<SeempVoyageMissingField> ColumnList { get; set; }
        [DataMember]
        public string SphId { get; set; }
        [DataMember]
        public string StatusCode { get; set; }
    }
}
