/*
 * Wraps a CompanyAssociate DTO with a RefetchAfterSave flag as a single serializable request.
 */
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class UpsertCompanyAssociateRequest
    {
        [DataMember]
        public CompanyAssociate CompanyAssociate { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
