/*
 * Carries an account type, a vessel id and an IsReceipt flag as request parameters; IsReceipt
 * defaults to false when omitted.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class GetOBTransactionTypeRequest
    {
        [DataMember]
        public OBAccountType AccountType { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool IsReceipt { get; set; }
    }
}
