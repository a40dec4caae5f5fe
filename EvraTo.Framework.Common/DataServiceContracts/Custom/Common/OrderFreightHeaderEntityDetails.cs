/*
 * A serializable wrapper holding a list of OrderFreightEntityDetails rows.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Common
{
    [DataContract]
    public class OrderFreightHeaderEntityDetails
    {
        [DataMember]
        public List<OrderFreightEntityDetails> OrderFreightDetails { get; set; }
    }
}
