/*
 * Requests environment documents by category for one waste record; Category is a non-nullable
 * enum, so it defaults to its zero value.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class GetEnvironmentDocumentRequest
    {
        [DataMember]
        public EnvironmentDocumentCategory Category { get; set; }
        [DataMember]
        public string WasteId { get; set; }
    }
}
