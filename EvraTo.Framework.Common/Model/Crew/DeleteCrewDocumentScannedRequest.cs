/*
 * Requests deletion of scanned crew documents, carrying separate lists of new and old system
 * document ids.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class DeleteCrewDocumentScannedRequest
    {
        [DataMember]
        public List<string> NewSystemDocumentId { get; set; }
        [DataMember]
        public List<string> OldSystemDocumentId { get; set; }
    }
}
