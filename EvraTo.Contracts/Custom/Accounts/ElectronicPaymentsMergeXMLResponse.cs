/*
 * One merged electronic payments XML record: its id, company id and name, pay run, vessel, creator
 * and creation time, transaction count and server name.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ElectronicPaymentsMergeXMLResponse
    {
        [DataMember]
        public string EpxId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string PayRunNumber { get; set; }
        [DataMember]
        public string CoyName { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        /// <summary>
        /// Non-nullable, so a record that sets no count reports zero transactions.
        /// </summary>
        [DataMember]
        public int NoOfTransaction { get; set; }
        [DataMember]
        public string ServerName { get; set; }
    }
}
