/*
 * Serializable row of one cash account code mapping: it ties a TransactionTypeId and an OtaId to a
 * ChartDetailId, with an account type, a split flag and a deletion flag; rows travel in lists
 * inside SaveVesselCashAccountCodeMappingRequest.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Model.VesselOnboardCrew
{
    [DataContract]
    public class VesselCashAccountCodeMappingDetails
    {
        [DataMember]
        public string AccountType { get; set; }
        [DataMember]
        public string ChartDetailId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsSplitTransaction { get; set; }
        [DataMember]
        public string OtaId { get; set; }
        [DataMember]
        public string TransactionTypeId { get; set; }
    }
}
