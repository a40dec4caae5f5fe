/*
 * Request contract that carries a list of EpiIds; it may be null or empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class GetEntityInventoryLocationsRequest
    {
        [DataMember]
        public List<string> EpiIds { get; set; }
    }
}
