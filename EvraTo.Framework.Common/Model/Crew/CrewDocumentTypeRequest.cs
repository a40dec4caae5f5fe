/*
 * Search request for document types: free text, two id lists and two boolean filters that default
 * to false.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewDocumentTypeRequest
    {
        [DataMember]
        public string SearchText { get; set; }
        /// <summary>
        /// CdtIds and DocIds have no initializer, so they are null unless supplied; null and an
        /// empty list are different values.
        /// </summary>
        [DataMember]
        public List<string> CdtIds { get; set; }
        [DataMember]
        public bool FetchOnlyWaiverDocs { get; set; }
        [DataMember]
        public List<string> DocIds { get; set; }
        [DataMember]
        public bool IsCertificateOfCompetency { get; set; }
    }
}
