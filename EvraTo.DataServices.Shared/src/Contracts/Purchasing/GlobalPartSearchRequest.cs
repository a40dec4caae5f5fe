/*
 * Holds the serialized inputs of a global part search: a maker reference, a port identifier and an
 * optional date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class GlobalPartSearchRequest
    {
        [DataMember]
        public string MakersReference { get; set; }

        [DataMember]
        public string PortId { get; set; }

        /// <summary>
        /// Nullable, so a request may leave the date unset.
        /// </summary>
        [DataMember]
        public DateTime? FromDate { get; set; }
    }
}
