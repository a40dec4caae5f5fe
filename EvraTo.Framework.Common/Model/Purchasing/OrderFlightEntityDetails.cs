/*
 * Holds one flight record's dates, number and endpoints as a serializable contract.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class OrderFlightEntityDetails
    {
        /// <summary>
        /// All three dates are non-nullable and default to DateTime.MinValue; nothing here checks
        /// that arrival follows departure.
        /// </summary>
        [DataMember]
        public DateTime OfdDateArv { get; set; }
        [DataMember]
        public DateTime OfdDateDep { get; set; }
        [DataMember]
        public DateTime OfdUpdatedOn { get; set; }
        [DataMember]
        public string OfdId { get; set; }
        [DataMember]
        public string OfdFlightNo { get; set; }
        /// <summary>
        /// From and To each come as a name and a code, held separately with no link enforced here.
        /// </summary>
        [DataMember]
        public string OfdFrom { get; set; }
        [DataMember]
        public string OfdFromCode { get; set; }
        [DataMember]
        public string OfdTo { get; set; }
        [DataMember]
        public string OfdToCode { get; set; }
    }
}
