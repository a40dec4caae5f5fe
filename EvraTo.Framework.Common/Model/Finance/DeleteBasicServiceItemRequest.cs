/*
 * Asks for basic service items in one accounting company to be deleted, naming each row by its
 * Guid identifier.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class DeleteBasicServiceItemRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public List<Guid> BasicServiceItemRowIdentifiers { get; set; }
    }
}
