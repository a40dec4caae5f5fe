/*
 * Data contract with one bool, IsFullTerm, which is false unless set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewDocumentStatus
    {
        [DataMember]
        public bool IsFullTerm { get; set; }
    }
}
