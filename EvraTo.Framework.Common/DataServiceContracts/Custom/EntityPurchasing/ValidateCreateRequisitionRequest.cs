/*
 * Asks whether a requisition can be created for one CoyId across a list of EppIds; the list is
 * null until assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing
{
    [DataContract]
    public class ValidateCreateRequisitionRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public List<string> EppIds { get; set; }
    }
}
