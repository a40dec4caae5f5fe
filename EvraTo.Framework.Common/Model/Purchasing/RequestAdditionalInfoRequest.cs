/*
 * Pairs an AdditionalInfoRequest with a RefetchAfterSave flag. The property shares its type's
 * name, which C# allows.
 */
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Purchasing;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class RequestAdditionalInfoRequest
    {
        [DataMember]
        public AdditionalInfoRequest AdditionalInfoRequest { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
