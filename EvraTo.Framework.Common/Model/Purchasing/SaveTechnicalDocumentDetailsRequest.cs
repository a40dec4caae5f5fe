/*
 * Wraps a TechnicalDocument item from the shared Purchasing contracts with a RefetchAfterSave
 * flag, so both serialize as a single request.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Purchasing;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class SaveTechnicalDocumentDetailsRequest
    {
        [DataMember]
        public TechnicalDocument Item { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
