/*
 * Request bundling a list of SaveMobilisationAcceptanceRequest items, a contract type from
 * EvraTo.Contracts.Custom.Crew, with one ServiceLOCDetail string.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Crew;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class SaveMOAcceptanceDetailsRequest
    {
        [DataMember]
        public List<SaveMobilisationAcceptanceRequest> ListSaveMobilisationAcceptanceRequest { get; set; }
        [DataMember]
        public string ServiceLOCDetail { get; set; }
    }
}
