/*
 * Asks for memo recipient details by accounting company id and order number. It adds a
 * RecipientType value taken from the shared purchasing enumeration.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing
{
    [DataContract]
    public class GetMemoRecipientDetailsRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public RecipientType RecipientType { get; set; }
    }
}
