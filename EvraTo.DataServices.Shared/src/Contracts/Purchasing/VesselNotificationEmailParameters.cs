/*
 * Names an order by accounting company and number, together with a list of recipients. The list is
 * null, not empty, when a sender sets none.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class VesselNotificationEmailParameters
    {
        [DataMember]
        public List<String> Recipients { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
    }
}
