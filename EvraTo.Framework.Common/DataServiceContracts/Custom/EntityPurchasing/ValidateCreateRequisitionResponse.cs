/*
 * Returns one category's id and name with an IsValid flag. IsValid defaults to false, so an unset
 * result reads as invalid.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing
{
    [DataContract]
    public class ValidateCreateRequisitionResponse
    {
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string CategoryName { get; set; }
        [DataMember]
        public bool IsValid { get; set; }
    }
}
