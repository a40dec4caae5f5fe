/*
 * Describes one vessel returned by the lookup, with its management period, management and office
 * details, and its vessel type id and name.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DaughterCraft
{
    [DataContract]
    public class VesselLookupForCraftResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        /// <summary>
        /// Both management dates are nullable, so a period can have a start while its end is still
        /// null.
        /// </summary>
        [DataMember]
        public DateTime? ManagementStartDate { get; set; }
        [DataMember]
        public DateTime? ManagementEndDate { get; set; }
        [DataMember]
        public string VesselManagementId { get; set; }
        [DataMember]
        public string VesselManagementOfficeTypeDescription { get; set; }
        [DataMember]
        public string TechnicalOfficeId { get; set; }
        [DataMember]
        public string ResponsibleOffice { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public string VtyId { get; set; }
    }
}
