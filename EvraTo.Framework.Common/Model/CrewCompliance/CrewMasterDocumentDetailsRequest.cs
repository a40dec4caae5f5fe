/*
 * Requests master documents by a list of ids together with an active flag.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class CrewMasterDocumentDetailsRequest
    {
        [DataMember]
        public List<string> DocumentIDs { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
    }
}
