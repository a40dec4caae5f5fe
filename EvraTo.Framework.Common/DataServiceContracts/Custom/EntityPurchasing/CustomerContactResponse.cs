/*
 * Returns contact details for one user along with a separate company email, so CompEmail and
 * UserEmail may differ within the same reply.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing
{
    [DataContract]
    public class CustomerContactResponse
    {
        [DataMember]
        public string CompEmail { get; set; }
        [DataMember]
        public string UserEmail { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string UserName { get; set; }
    }
}
