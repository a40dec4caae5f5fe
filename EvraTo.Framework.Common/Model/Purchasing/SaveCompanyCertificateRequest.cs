/*
 * Wraps a CompanyCertificateDocumentDetail for saving, with a RefetchAfterSave flag that defaults
 * to false when not set.
 */
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Purchasing;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class SaveCompanyCertificateRequest
    {
        [DataMember]
        public CompanyCertificateDocumentDetail Item { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
