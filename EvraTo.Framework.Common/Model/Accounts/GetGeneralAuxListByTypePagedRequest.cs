/*
 * Combines an AuxCodeType, a vessel flag and an AuxiliarySearchRequestForLookUp into one
 * serializable request; when those elements are absent, the enum takes its zero value and the flag
 * is false.
 */
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class GetGeneralAuxListByTypePagedRequest
    {
        [DataMember]
        public AuxCodeType AuxCodeType { get; set; }
        [DataMember]
        public bool IsVesselAux { get; set; }
        [DataMember]
        public AuxiliarySearchRequestForLookUp SearchRequest { get; set; }
    }
}
