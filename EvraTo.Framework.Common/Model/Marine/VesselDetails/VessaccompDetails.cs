/*
 * Holds a vessel's record with one company as a data contract. It carries names and codes, two
 * pairs of start and end dates, four invoice address lines, and CoyId next to a nested
 * CompanyDetails.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Purchasing;

namespace EvraTo.Framework.Common.Model.Marine.VesselDetails
{
    [DataContract]
    public class VessaccompDetails
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VccShortCode { get; set; }
        [DataMember]
        public string VccVesName { get; set; }
        [DataMember]
        public string VccVcode { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        /// <summary>
        /// Every Start and End date is nullable, so an end can be left null. Nothing here checks
        /// that an End follows its Start.
        /// </summary>
        [DataMember]
        public DateTime? VccRunMgmtStart { get; set; }
        [DataMember]
        public DateTime? VccRunMgmtEnd { get; set; }
        [DataMember]
        public DateTime? VccMgmtStart { get; set; }
        [DataMember]
        public DateTime? VccMgmtEnd { get; set; }
        [DataMember]
        public string InvAddr1 { get; set; }
        [DataMember]
        public string InvAddr2 { get; set; }
        [DataMember]
        public string InvAddr3 { get; set; }
        [DataMember]
        public string InvAddr4 { get; set; }
        [DataMember]
        public CompanyDetails Company { get; set; }
    }
}
