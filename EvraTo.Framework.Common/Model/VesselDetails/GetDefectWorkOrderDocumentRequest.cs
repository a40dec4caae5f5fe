/*
 * Pairs a DwoId with a list of DefectWorkOrderDocumentType values. The list may hold several
 * types, or be null or empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class GetDefectWorkOrderDocumentRequest
    {
        [DataMember]
        public List<DefectWorkOrderDocumentType> DocumentType { get; set; }
        [DataMember]
        public string DwoId { get; set; }
    }
}
