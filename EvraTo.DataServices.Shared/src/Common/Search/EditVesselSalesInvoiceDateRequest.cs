/*
 * Pairs one non-nullable DateTime with the InvIds list, which may be null or empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Common.Search
{
    [DataContract]
    public class EditVesselSalesInvoiceDateRequest
    {
        [DataMember]
        public DateTime DateTime { get; set; }
        [DataMember]
        public List<string> InvIds { get; set; }
    }
}
