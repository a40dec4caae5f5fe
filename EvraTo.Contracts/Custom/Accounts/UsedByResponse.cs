/*
 * Describes one place where an item is used: accounting company, vessel, location, management
 * type, company name, and a nullable financial year start.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class UsedByResponse
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string Location { get; set; }
        /// <summary>
        /// COYFinYearStart is nullable, so a company with no year start arrives as null.
        /// </summary>
        [DataMember]
        public DateTime? COYFinYearStart { get; set; }
        [DataMember]
        public string ManagementType { get; set; }
        [DataMember]
        public string CoyName { get; set; }
    }
}
