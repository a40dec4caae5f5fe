/*
 * One vessel's NOI period row: company, currency, fleet and vessel names, FRD and FRM ids, period
 * and management period bounds, and a status id, code and description.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class NOIPeriodVesselDetails
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CurId { get; set; }
        /// <summary>
        /// All four period bounds are nullable and independent, and nothing in this type orders
        /// start before end or ties the two ranges together.
        /// </summary>
        [DataMember]
        public DateTime? EndPeriod { get; set; }
        [DataMember]
        public string FleetName { get; set; }
        [DataMember]
        public string FrdId { get; set; }
        [DataMember]
        public string FrmId { get; set; }
        [DataMember]
        public DateTime? MgmtEndPeriod { get; set; }
        [DataMember]
        public DateTime? MgmtStartPeriod { get; set; }
        [DataMember]
        public DateTime? StartPeriod { get; set; }
        [DataMember]
        public string StatusDesc { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
