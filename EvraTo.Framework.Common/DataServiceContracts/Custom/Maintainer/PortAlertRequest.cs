/*
 * Request contract for port alerts, filtered by port id and by optional start, end and transaction
 * dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Maintainer
{
    [DataContract]
    public class PortAlertRequest
    {
        [DataMember]
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// A nullable bool, so it has three states: true, false or not supplied.
        /// </summary>
        [DataMember]
        public bool? IsRequiredOtherDetails { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? TransactionDate { get; set; }
    }
}
