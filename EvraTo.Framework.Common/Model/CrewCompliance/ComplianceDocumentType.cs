/*
 * Carries a compliance document type as a serializable contract: its sequence number, short
 * description and statutory flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class ComplianceDocumentType
    {
        [DataMember]
        public int TypeSequence { get; set; }
        [DataMember]
        public string ShortDescription { get; set; }
        [DataMember]
        public bool IsStatutory { get; set; }
    }
}
